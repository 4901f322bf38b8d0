/*
 * UI tests for items in MainPanel, plus helpers the other test classes reuse. The helpers find the
 * panel, create an item through a menu and its dialog, read the listed titles and per-category
 * counts, select a category and item, and return the detail control. The tests cover where new
 * items are counted and listed, and that titles and values are not readable in the database but
 * come back after a restart. They also check that edits work on a copy kept only on OK, that
 * delete asks first, that favourites move items in and out of the first category, and that search
 * text is taken literally.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

using Common.Manager;
using Common.UserControls;

using App.Data;
using App.Forms;
using App.Panels;
using App.UserControls;

namespace App.Tests
{
    public class ItemTests
    {
        internal static MainPanel Panel(MainForm form)
        {
            // Searches only the form's direct children and requires exactly one control named
            // MainPanel; Single throws otherwise.
            return (MainPanel)form.Controls.Find("MainPanel", false).Single();
        }

        internal static void New(MainPanel panel, string menu, string title, params string[] cells)
        {
            // Clicks the named menu item and fills the dialog it opens with UI.Item. The cells
            // these tests pass come in groups of field name, type label and value.
            UI.Do(() => UI.Field<ToolStripMenuItem>(panel, menu).PerformClick(), UI.Item(title, cells));
        }

        internal static string[] Titles(MainPanel panel)
        {
            // Reads the Title cell of every row in ItemList, in the order shown.
            return UI.Field<DataGridView>(panel, "ItemList").Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["Title"].Value).ToArray();
        }

        internal static int[] Counts(MainPanel panel)
        {
            // One count per category entry. In these tests index 0 holds favourites and indexes 1
            // to 3 hold login, wallet and identity items.
            return UI.Field<ListPanel>(panel, "CategoryList").Items.Cast<CategoryListItem>().Select(item => item.Count).ToArray();
        }

        internal static void Select(MainPanel panel, int category, string title)
        {
            UI.Field<ListPanel>(panel, "CategoryList").SelectedIndex = category;
            DataGridView list = UI.Field<DataGridView>(panel, "ItemList");
            // Makes column 1 of the first row with a matching title current; First throws if no
            // title matches. DoEvents lets the selection handling run before the caller reads the
            // detail view.
            list.CurrentCell = list[1, list.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells["Title"].Value == title).Index];
            Application.DoEvents();
        }

        internal static DetailListControl Detail(MainPanel panel)
        {
            return UI.Field<DetailListControl>(panel, "DetailCtl");
        }

        [Fact]
        public void NewItemsShowInTheirCategories()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = Panel(form);
                New(panel, "LoginItem", "mail", "user", "テキスト", "alice");
                New(panel, "WalletItem", "bank", "pin", "パスワード", "1234");
                New(panel, "LoginItem", "chat");

                // Two login items and one wallet item: index 1 counts 2, index 2 counts 1, and
                // favourites and identity stay at 0.
                Assert.Equal(new[] { 0, 2, 1, 0 }, Counts(panel));
                UI.Field<ListPanel>(panel, "CategoryList").SelectedIndex = 1;
                // "chat" is listed before "mail" although "mail" was added first.
                Assert.Equal(new[] { "chat", "mail" }, Titles(panel));
                UI.Field<ListPanel>(panel, "CategoryList").SelectedIndex = 2;
                Assert.Equal(new[] { "bank" }, Titles(panel));

                Select(panel, 2, "bank");
                DataGridView fields = UI.Field<DataGridView>(Detail(panel), "m_list");
                Assert.Equal("pin", fields[0, 0].Value);
                // A パスワード field shows the fixed mask, not "1234".
                Assert.Equal("●●●●●●●●", fields[1, 0].Value);
                form.Close();
            });
        }

        [Fact]
        public void DeletingAFolderWithNoneSelectedDoesNothing()
        {
            UI.Run(() =>
            {
                MainForm form = UI.Start();
                TreeView folders = UI.Field<TreeView>(Panel(form), "FolderView");
                int count = folders.Nodes.Count;
                // With no folder selected, the delete menu item must leave the number of folder
                // nodes unchanged.
                folders.SelectedNode = null;
                UI.Field<ToolStripMenuItem>(Panel(form), "DeleteFolderItem").PerformClick();
                Assert.Equal(count, folders.Nodes.Count);
                form.Close();
            });
        }

        [Fact]
        public void ItemsAreStoredEncryptedAndReadBackAfterRestart()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                New(Panel(form), "IdentityItem", "passport", "number", "テキスト", "X123");
                New(Panel(form), "IdentityItem", "card");
                form.Close();

                Assert.Equal(2L, UI.Execute("SELECT COUNT(*) FROM PasswordManagerTest.items"));
                // Both rows exist, but LOCATE returns 0 for both the title "passport" and the
                // value "X123" in the stored data column.
                Assert.Equal(0L, UI.Execute("SELECT COUNT(*) FROM PasswordManagerTest.items WHERE LOCATE('passport', data) > 0 OR LOCATE('X123', data) > 0"));

                // After a restart and unlock with the same master password, both items are back in
                // the identity category and the value reads in clear.
                form = UI.Start();
                UI.Unlock(form, UI.Master);
                MainPanel panel = Panel(form);
                Assert.Equal(new[] { 0, 0, 0, 2 }, Counts(panel));
                Select(panel, 3, "passport");
                Assert.Equal(new[] { "card", "passport" }, Titles(panel));
                Assert.Equal("X123", UI.Field<DataGridView>(Detail(panel), "m_list")[1, 0].Value);
                form.Close();
            });
        }

        [Fact]
        public void EditChangesACopyAndOnlyOnOK()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = Panel(form);
                New(panel, "LoginItem", "mail", "user", "テキスト", "alice");
                Select(panel, 1, "mail");
                PasswordDataItem items = (PasswordDataItem)DataManager.GetInstance().DataItem("パスワードデータ管理");
                PasswordData before = items.ItemList.Single();
                Button edit = UI.Field<Button>(Detail(panel), "m_editbtn");

                // Cancel after changing the title, then OK with no change: the very same
                // PasswordData object stays stored and keeps its title.
                UI.Do(() => UI.Click(edit), f => { UI.Find<TextBox>(f, "TitleTxt").Text = "changed"; UI.Cancel(f); });
                UI.Do(() => UI.Click(edit), UI.OK());
                Assert.Same(before, items.ItemList.Single());
                Assert.Equal("mail", before.Title);

                // With row 0's value cell current, the second type-menu entry is chosen, then the
                // dialog is filled with title "mail2" and a リンク field.
                UI.Do(() => UI.Click(edit), f =>
                {
                    DataGridView grid = UI.Find<DataGridView>(f, "DetailList");
                    grid.CurrentCell = grid[2, 0];
                    UI.Field<ContextMenuStrip>(f, "m_typemenu").Items[1].PerformClick();
                    UI.Item("mail2", "url", "リンク", "https://example.com")(f);
                });
                Assert.Equal(new[] { "mail2" }, Titles(panel));
                // The earlier object still says "mail", so the edit was made on a copy that
                // replaced it. The first field's type is now Password, while the link value is
                // shown unmasked.
                Assert.Equal("mail", before.Title);
                Assert.Equal(new[] { "alice", "https://example.com" }, items.ItemList.Single().DetailList.Select(d => d.Value));
                Assert.Equal(PasswordDetailData.DataTypeEnum.Password, items.ItemList.Single().DetailList[0].Type);
                Assert.Equal("https://example.com", UI.Field<DataGridView>(Detail(panel), "m_list")[1, 1].Value);
                form.Close();
            });
        }

        [Fact]
        public void DeleteAsksThenRemovesTheItemFromListAndDatabase()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = Panel(form);
                New(panel, "WalletItem", "bank");
                Select(panel, 2, "bank");
                Button delete = UI.Field<Button>(Detail(panel), "m_deletebtn");

                // Cancelling the confirmation leaves the item in place; OK removes it from the
                // list, the counts and the database.
                UI.Do(() => UI.Click(delete), UI.Cancel);
                Assert.Equal("選択されている項目を削除しますか？", UI.Messages[0]);
                Assert.Equal(new[] { "bank" }, Titles(panel));

                UI.Do(() => UI.Click(delete), UI.OK());
                Assert.Empty(Titles(panel));
                Assert.Equal(new[] { 0, 0, 0, 0 }, Counts(panel));
                Assert.Equal(0L, UI.Execute("SELECT COUNT(*) FROM PasswordManagerTest.items"));
                form.Close();
            });
        }

        [Fact]
        public void FavouriteIsSavedAndMovesTheItemInAndOutOfFavourites()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = Panel(form);
                New(panel, "LoginItem", "mail");
                Select(panel, 1, "mail");
                CheckBox favourite = UI.Field<CheckBox>(Detail(panel), "m_favorite");

                // Ticking favourite adds the item to index 0 while it stays counted in its own
                // category.
                UI.Click(favourite);
                Assert.Equal(new[] { 1, 1, 0, 0 }, Counts(panel));
                UI.Field<ListPanel>(panel, "CategoryList").SelectedIndex = 0;
                Assert.Equal(new[] { "mail" }, Titles(panel));
                form.Close();

                form = UI.Start();
                UI.Unlock(form, UI.Master);
                panel = Panel(form);
                // The favourite flag survives the restart.
                Assert.Equal(new[] { "mail" }, Titles(panel));
                Select(panel, 0, "mail");
                UI.Click(UI.Field<CheckBox>(Detail(panel), "m_favorite"));
                // Unticking removes it from favourites; with that category still selected, the
                // list becomes empty.
                Assert.Equal(new[] { 0, 1, 0, 0 }, Counts(panel));
                Assert.Empty(Titles(panel));
                form.Close();
            });
        }

        [Fact]
        public void SearchNarrowsTheCategoryByTitleTakingSpecialCharactersLiterally()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = Panel(form);
                New(panel, "LoginItem", "it's 100%");
                New(panel, "LoginItem", "a*b[c]");
                New(panel, "LoginItem", "abc");
                New(panel, "WalletItem", "abc wallet");
                UI.Field<ListPanel>(panel, "CategoryList").SelectedIndex = 1;
                TextBox search = UI.Field<TextBox>(panel, "SearchTxt");
                Button clear = UI.Field<Button>(panel, "ClearBtn");

                // Matching is on part of the title within the selected category. The quote, '%',
                // '*' and '[' have no special meaning, and "abc wallet" never appears because it
                // is in another category.
                search.Text = "'s 1";
                Assert.Equal(new[] { "it's 100%" }, Titles(panel));
                search.Text = "%";
                Assert.Equal(new[] { "it's 100%" }, Titles(panel));
                search.Text = "*b[";
                Assert.Equal(new[] { "a*b[c]" }, Titles(panel));
                search.Text = "b";
                // "b" matches two titles; "it's 100%" has no b.
                Assert.Equal(new[] { "a*b[c]", "abc" }, Titles(panel));
                Assert.True(clear.Enabled);

                // Clearing empties the search box, disables the clear button and brings back all
                // three login titles.
                clear.PerformClick();
                Assert.Equal("", search.Text);
                Assert.False(clear.Enabled);
                Assert.Equal(3, Titles(panel).Length);
                form.Close();
            });
        }
    }
}
