/*
 * Shows password items in a grid bound through m_bind to the password data item's DataTable. The
 * left category list narrows the grid by favorite flag or item type, and the search box adds a
 * title condition to the same BindingSource filter. Each action on a row reads the hidden ID in
 * cell 0 of the current row and finds the matching PasswordData in the data item's ItemList. When
 * the panel becomes active, the item data is reloaded behind a progress dialog. While the form is
 * inactive, a timer locks the panel once the configured idle time has passed.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Common.Manager;
using Common.Data;
using Common.Dialog;
using Common.UserControls;
using Common.Panels;

namespace App.Panels
{
    public partial class MainPanel : BasePanel
    {
        /// <summary>
        /// Only builds the designer controls; images, categories and data binding are set up later
        /// in Initialize.
        /// </summary>
        public MainPanel() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Has to run before OnAfterPanelActive, which casts m_bind.DataSource to a DataTable; that
        /// source is only assigned here.
        /// </summary>
        public override void Initialize()
        {
            DataManager dm = DataManager.GetInstance();

            this.LockBtn.Image = dm.GetBitmapResource("Lock.png");
            this.NewItemBtn.Image = dm.GetBitmapResource("New.png");
            this.SettingBtn.Image = dm.GetBitmapResource("Setting.png");
            this.LoginItem.Image = dm.GetBitmapResource("Login.png");
            this.WalletItem.Image = dm.GetBitmapResource("Wallet.png");
            this.IdentityItem.Image = dm.GetBitmapResource("Identity.png");

            // The Clear image is scaled to the button's 20x20 size, and the button stays disabled
            // until the search box holds text.
            this.ClearBtn.Image = dm.GetBitmapResource("Clear.png", this.ClearBtn.Size);
            this.ClearBtn.Enabled = false;

            this.CreateCategoryList();
            // The designer sets the icon column 20 wide, but rows are 21 high; copying the row
            // height keeps icon cells square.
            this.ItemList.Columns["Icon"].Width = this.ItemList.RowTemplate.Height;

            var datasource = dm.DataItem("パスワードデータ管理") as App.Data.PasswordDataItem;
            // The data item receives the same row height as IconSize.
            datasource.IconSize = this.ItemList.RowTemplate.Height;

            // Without this the grid would add a column for each table column; the six designer
            // columns already map to id, icon, title, lastupdate, type and favorite through
            // DataPropertyName.
            this.ItemList.AutoGenerateColumns = false;
            this.m_bind.DataSource = datasource.DataTable;
            // The list is kept sorted by title from the start: under Mono, ItemList.Sort leaves an
            // empty list unsorted, and items added to it later stay in the order they were added.
            this.m_bind.Sort = "title";
            // The grid is attached last, so it first binds to a view that already has its sort
            // set.
            this.ItemList.DataSource = this.m_bind;
        }

        /// <summary>
        /// Runs each time the panel is shown. The grid and details stay hidden while the data item
        /// is reloaded, then reappear with fresh category counts, a category selected and rows
        /// sorted by title.
        /// </summary>
        public override void OnAfterPanelActive(bool isHistoryBacking, params object[] param)
        {
            
            Data.PasswordDataItem passworddm = DataManager.GetInstance().DataItem("パスワードデータ管理") as Data.PasswordDataItem;

            this.ItemList.Visible = false;
            this.DetailCtl.Visible = false;

            // Recycle runs as the DoWork handler given to the progress dialog. The marquee style
            // and the hidden Cancel button mean the wait shows no percentage and cannot be
            // stopped.
            using (ProgressDialog pd = new ProgressDialog(
                    new System.ComponentModel.DoWorkEventHandler(
                        (object sender, System.ComponentModel.DoWorkEventArgs e) =>
                        {

                            passworddm.Recycle();
                        }
                    )
                )
            )
            {
                pd.Message = "復号化中";
                pd.ProgressBarStyle = ProgressBarStyle.Marquee;
                pd.Cancel.Visible = false;

                (this.m_bind.DataSource as System.Data.DataTable).Clear();

                // Blocks until the work finishes. The bound table was emptied just above, so the
                // rows shown afterwards are what the table holds once Recycle has run.
                pd.ShowDialog(this);
            }

            this.DetailCtl.Visible = true;
            this.ItemList.Visible = true;

            // Counts are recomputed from the reloaded ItemList.
            this.UpdateCategory();

            // On first activation the index is -1 (the designer value, which CreateCategoryList
            // puts back), so Favorites at index 0 is picked. A selection made earlier survives
            // reactivation.
            if(this.CategoryList.SelectedIndex == -1)
            {
                this.CategoryList.SelectedIndex = 0;
            }

            this.ItemList.Sort(this.ItemList.Columns["Title"],
                System.ComponentModel.ListSortDirection.Ascending);

            this.DetailCtl.StartTimer();
            this.SearchTxt.Focus();

        }

        /// <summary>
        /// Stops both timers so neither fires while another panel is shown. Returns true in every
        /// case.
        /// </summary>
        public override bool OnPanelDeactive(bool isHistoryBacking)
        {
            this.LockTimer.Stop();

            this.DetailCtl.StopTimer();

            return true;
        }

        /// <summary>
        /// The auto-lock timer runs only while the form is inactive: it is stopped here and
        /// restarted in OnFormDeactivate.
        /// </summary>
        public override void OnFormActivate()
        {
            this.LockTimer.Stop();
        }

        /// <summary>
        /// The lock delay is read as seconds on each deactivation, so a changed setting applies the
        /// next time the form loses focus.
        /// </summary>
        public override void OnFormDeactivate()
        {

            Data.LocalSystemDataItem localsettingdm =
                Common.Manager.DataManager.GetInstance().DataItem(
                    "ローカルシステムデータ管理"
                ) as Data.LocalSystemDataItem;

            // Casting the decimal setting to int drops any fraction, so 90.7 gives 90 seconds and
            // 300 gives five minutes. A value outside the int range throws OverflowException.
            this.m_autolocktimer.Interval =
                new System.TimeSpan(0, 0, (int)localsettingdm.GetDecimalData("自動ロック時間"));

            // The countdown starts from the moment of deactivation.
            this.m_autolocktimer.SetNextTime(DateTime.Now);
            // The designer sets no Interval, so the WinForms default of 100 ms applies and
            // CheckTime is polled ten times a second.
            this.LockTimer.Start();
        }

        /// <summary>
        /// Builds the four categories in a fixed order: Favorites, Login, Wallet, Identity.
        /// UpdateCategory and CreateItems both address them by position 0 to 3, so reordering here
        /// must be matched there. Each count starts at 0 and is filled in by UpdateCategory.
        /// </summary>
        protected void CreateCategoryList()
        {
            DataManager dm = DataManager.GetInstance();

            int index = this.CategoryList.SelectedIndex;

            this.CategoryList.Items.Clear();
            this.CategoryList.Items.Add(
                new App.UserControls.CategoryListItem(
                    "お気に入り", 0, dm.GetBitmapResource("Star.png")
                )
            );
            this.CategoryList.Items.Add(
                new App.UserControls.CategoryListItem(
                    "ログイン", 0, dm.GetBitmapResource("Login.png")
                )
            );
            this.CategoryList.Items.Add(
                new App.UserControls.CategoryListItem(
                    "ウォレット", 0, dm.GetBitmapResource("Wallet.png")
                )
            );
            this.CategoryList.Items.Add(
                new App.UserControls.CategoryListItem(
                    "個人情報", 0, dm.GetBitmapResource("Identity.png")
                )
            );

            // The index read before Clear is written back, so the same category stays chosen after
            // the rebuild.
            this.CategoryList.SelectedIndex = index;

            this.UpdateCategory();

        }

        /// <summary>
        /// Counts each category over the full ItemList, ignoring the search text. A favorite item
        /// is counted both under Favorites and under its type, so the four counts can sum to more
        /// than the number of items.
        /// </summary>
        protected void UpdateCategory()
        {
            Data.PasswordDataItem datamanager =
                DataManager.GetInstance().DataItem(
                        "パスワードデータ管理") as Data.PasswordDataItem;

            int favoritecount = datamanager.ItemList.Count(
                (Data.PasswordData item) =>
                {
                    return item.Favorite;
                }
            );

            int logincount = datamanager.ItemList.Count(
                (Data.PasswordData item) =>
                {
                    return item.Type == Data.PasswordData.ItemTypeEnum.Login;
                }
            );

            int walletcount = datamanager.ItemList.Count(
                (Data.PasswordData item) =>
                {
                    return item.Type == Data.PasswordData.ItemTypeEnum.Wallet;
                }
            );

            int identitycount = datamanager.ItemList.Count(
                (Data.PasswordData item) =>
                {
                    return item.Type == Data.PasswordData.ItemTypeEnum.Identity;
                }
            );

            (this.CategoryList.Items[0] as UserControls.CategoryListItem).Count = favoritecount;
            (this.CategoryList.Items[1] as UserControls.CategoryListItem).Count = logincount;
            (this.CategoryList.Items[2] as UserControls.CategoryListItem).Count = walletcount;
            (this.CategoryList.Items[3] as UserControls.CategoryListItem).Count = identitycount;
        }

        /// <summary>
        /// Every caller in this class passes false for reconnect.
        /// </summary>
        protected void Lock(bool reconnect)
        {
            this.ChangeView("", reconnect);
        }

        protected void ShowNewItemMenu()
        {
            // The point is relative to the button's top-left corner. With a 40-high button, (0,
            // 40) opens the menu just below its left edge.
            this.NewItemCM.Show(this.NewItemBtn,
                new System.Drawing.Point(0, this.NewItemBtn.Height));
        }

        /// <summary>
        /// Nothing is stored when the dialog is cancelled, and the early return also skips the
        /// count refresh.
        /// </summary>
        protected void CreateNewItem(App.Data.PasswordData.ItemTypeEnum type)
        {
            using (Dialog.ItemDialog dialog = new Dialog.ItemDialog(type))
            {

                dialog.Title = $"新規作成: { Data.PasswordData.ItemTypeEnumString.GetString(type) }";
                if(dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

				var dm = DataManager.GetInstance().DataItem("パスワードデータ管理") as Data.PasswordDataItem;

                var data = dialog.Data;
                // The chosen type is stamped on the result before it is added, so the new item
                // lands in the matching category.
                data.Type = type;

                dm.AddItem(data);
            }

            this.UpdateCategory();
        }

        /// <summary>
        /// Works on the current row. Both cancel and an unchanged dialog return without saving or
        /// refreshing.
        /// </summary>
        protected void EditData()
        {
            if(this.ItemList.SelectedRows.Count < 1)
            {
                return;
            }

            // The row position is kept so the cursor can be put back after the update.
            int currentrow = this.ItemList.CurrentRow.Index;
            int id = (int)this.ItemList.CurrentRow.Cells[0].Value;

            Data.PasswordDataItem datamanager =
                Common.Manager.DataManager.GetInstance().DataItem(
                    "パスワードデータ管理"
                ) as Data.PasswordDataItem;

            Data.PasswordData item = datamanager.ItemList.Find(
                (Data.PasswordData dataitem) =>
                {
                    return dataitem.ID == id;
                }
            );

            using (Dialog.ItemDialog dialog = new Dialog.ItemDialog(item))
            {

                dialog.Title = $"編集: { item.Title }";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (!dialog.Edited)
                {
                    return;
                }

                datamanager.UpdateItem(dialog.Data);
            }

            this.UpdateCategory();

            // Column 1 is used because column 0 holds the hidden ID, and DataGridView throws when
            // CurrentCell is set to a cell in an invisible column.
            this.ItemList.CurrentCell = this.ItemList[1, currentrow];
            // Called directly so the detail view shows the edited values.
            this.ItemList_SelectionChanged(this.ItemList, null);
        }

        /// <summary>
        /// Deletes the current row's item only after the Yes/No dialog returns OK; cancelling
        /// leaves the data and counts untouched.
        /// </summary>
        protected void DeleteData()
        {
            if(this.ItemList.SelectedRows.Count < 1)
            {
                return;
            }
            
            int id = (int)this.ItemList.CurrentRow.Cells[0].Value;

            Data.PasswordDataItem datamanager =
                Common.Manager.DataManager.GetInstance().DataItem(
                    "パスワードデータ管理"
                ) as Data.PasswordDataItem;

            Data.PasswordData item = datamanager.ItemList.Find(
                (Data.PasswordData dataitem) =>
                {
                    return dataitem.ID == id;
                }
            );

            using(YesNoDialog dialog = new YesNoDialog())
            {
                dialog.Message = string.Format("選択されている項目を削除しますか？");
                if(dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                datamanager.DeleteItem(item);

            }

            this.UpdateCategory();
        }

        /// <summary>
        /// Shows the security page and the info page. Settings are saved only when the dialog
        /// closes with OK.
        /// </summary>
        protected void Setting()
        {
            using (SettingDialog sd = new SettingDialog())
            {

                sd.AddPage(new UserControls.SecuritySettingPageControl());
                sd.AddPage(new UserControls.InfoSettingPageControl());

                if (sd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                sd.SaveSettings();
            }
        }

        /// <summary>
        /// Maps the category index to a DataColumn filter expression on the bound table. Any other
        /// index, such as -1, returns early and leaves the existing filter in place.
        /// </summary>
        protected void CreateItems()
        {
            switch (this.CategoryList.SelectedIndex)
            {
                case 0:
                    this.m_bind.Filter = "favorite = true";
                    break;
                case 1:
                    this.m_bind.Filter = "type = 'Login'";
                    break;
                case 2:
                    this.m_bind.Filter = "type = 'Wallet'";
                    break;
                case 3:
                    this.m_bind.Filter = "type = 'Identity'";
                    break;
                default:
                    return;
            }

        }

        /// <summary>
        /// SelectionChanged is detached while the filter changes, so rows vanishing from the view
        /// do not refresh the detail panel partway through.
        /// </summary>
        protected void Filter()
        {

            this.ItemList.SelectionChanged -= this.ItemList_SelectionChanged;

            this.CreateItems();

            if (!this.SearchTxt.Text.Equals(string.Empty))
            {
                // For the Login category and the search text "mail", the filter becomes "type =
                // 'Login' and title like '%…%'", with the escaped search text between the %
                // wildcards.
                this.m_bind.Filter +=
                    string.Format(" and title like '%{0}%'",
                        Common.Util.Convert.Escape.DataGridViewLikeFilter(this.SearchTxt.Text)
                    );
            }

            this.ItemList.SelectionChanged += this.ItemList_SelectionChanged;

            // Clearing the selection after reattaching the handler raises SelectionChanged if a
            // row was selected. The detail panel then falls back to its empty state.
            this.ItemList.ClearSelection();
        }

        /// <summary>
        /// With no selected row the details are blanked. If the ID matches no item, the panel keeps
        /// what it showed. Focus returns to the search box so typing keeps filtering.
        /// </summary>
        protected void UpdateDetailPanel()
        {
            if (this.ItemList.SelectedRows.Count < 1)
            {
                this.DetailCtl.SetDetailData(false);
                return;
            }

            int id = (int)this.ItemList.CurrentRow.Cells[0].Value;
            Data.PasswordDataItem datamanager =
                Common.Manager.DataManager.GetInstance().DataItem(
                    "パスワードデータ管理"
                ) as Data.PasswordDataItem;

            Data.PasswordData item =
                datamanager.ItemList.Find(
                    (Data.PasswordData dataitem) =>
                    {
                        return dataitem.ID == id;
                    }
                );

            if(item ==  null)
            {
                return;
            }

            this.DetailCtl.SetDetailData(item);

            this.SearchTxt.Focus();
        }

        protected void OnFavoriteChanged(bool checkstatus)
        {
            if (this.ItemList.SelectedRows.Count < 1)
            {
                return;
            }

            Data.PasswordDataItem datamanager =
                Common.Manager.DataManager.GetInstance().DataItem(
                    "パスワードデータ管理"
                ) as Data.PasswordDataItem;

            int id = (int)this.ItemList.CurrentRow.Cells[0].Value;

            Data.PasswordData item = datamanager.ItemList.Find(
                dataitem =>
                {
                    return dataitem.ID == id;
                }
            );

            // The flag is set on the object held in ItemList before UpdateItem is asked to store
            // it.
            item.Favorite = checkstatus;

            // On failure an error dialog appears and the category counts are not recomputed.
            if (!datamanager.UpdateItem(item))
            {
                using (MessageDialog dialog = new MessageDialog())
                {

                    dialog.Title = "エラー";
                    dialog.Message = "更新できませんでした。";
                    dialog.ShowDialog(this);
                }

                return;
            }

            this.UpdateCategory();
        }

        #region デスクトップ用メソッド

        /// <summary>
        /// The new folder becomes a child of the selected folder. When nothing is selected, or the
        /// selection is All or Unassigned, it is added at the root.
        /// </summary>
        protected void AddFolder()
        {
            TreeNode node = this.FolderView.SelectedNode;
            TreeNode parent = null;
            if((node != null) && 
                (!node.Name.Equals("All")) &&
                (!node.Name.Equals("Unassigned"))
            )
            {
                parent = node;
            }

            this.AddNode(parent, "新しいフォルダ");
        }

        /// <summary>
        /// The new node is selected and opened for label editing, which works because the designer
        /// turns on LabelEdit.
        /// </summary>
        protected void AddNode(TreeNode parent, string name)
        {
            TreeNode node = null;

            if (parent == null)
            {
                node = this.FolderView.Nodes.Add(name);
            }
            else
            {
                node = parent.Nodes.Add(name);
            }

            this.FolderView.SelectedNode = node;
            node.BeginEdit();
        }

        protected void DeleteFolder()
        {
            TreeNode node = this.FolderView.SelectedNode;

            // With no folder selected nothing is deleted, nor are the built-in All and Unassigned nodes.
            if (node == null || node.Name.Equals("All") || node.Name.Equals("Unassigned"))
            {
                return;
            }

            using (YesNoDialog dialog = new YesNoDialog())
            {
                dialog.Message = string.Format(
                    "フォルダ「{0}」と全てのサブフォルダを削除してもよろしいですか？",
                    node.Text);

                if(dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Removing the node also removes every subfolder beneath it.
                node.Remove();
            }
        }

        protected void FolderChanged(TreeNode node)
        {

        }

        /// <summary>
        /// Orders All first, Unassigned second, and every other folder by its Text using
        /// culture-aware string.Compare. For example, Work, All, Bank, Unassigned sort to All,
        /// Unassigned, Bank, Work. The built-in nodes are matched by Name, the others by Text.
        /// </summary>
        protected class CustomSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                TreeNode dx = x as TreeNode;
                TreeNode dy = y as TreeNode;

                if (dx.Name.Equals("All"))
                {
                    return -1;
                }
                if (dy.Name.Equals("All"))
                {
                    return 1;
                }

                if (dx.Name.Equals("Unassigned"))
                {
                    return -1;
                }
                if (dy.Name.Equals("Unassigned"))
                {
                    return 1;
                }

                return string.Compare(dx.Text, dy.Text);
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// Refilters first. When the chosen category has a count of 0, the detail panel is
        /// refreshed directly, because an empty grid may raise no SelectionChanged on its own.
        /// </summary>
        private void CategoryList_SelectedIndexChanged(object sender, int changeindex)
        {
            this.Filter();

            int index = this.CategoryList.SelectedIndex;
            if(index < 0)
            {
                return;
            }

            if((this.CategoryList.Items[index] as UserControls.CategoryListItem).Count == 0)
            {
                this.ItemList_SelectionChanged(this, null);
            }
        }

        /// <summary>
        /// The Ctrl+L, Ctrl+N and Ctrl+P shortcuts match the button tooltips; any other key is
        /// ignored. Ctrl+N opens the type menu rather than creating an item.
        /// </summary>
        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Control && (e.KeyCode == Keys.L))
            {
                this.Lock(false);
                return;
            }

            if(e.Control && (e.KeyCode == Keys.N))
            {
                this.ShowNewItemMenu();
                return;
            }

            if (e.Control && (e.KeyCode == Keys.P))
            {
                this.Setting();
                return;
            }
        }

        private void LockBtn_Click(object sender, EventArgs e)
        {
            this.Lock(false);
        }

        private void NewItemBtn_Click(object sender, EventArgs e)
        {
            this.ShowNewItemMenu();
        }

        private void LoginItem_Click(object sender, EventArgs e)
        {
            this.CreateNewItem(Data.PasswordData.ItemTypeEnum.Login);
        }

        private void WalletItem_Click(object sender, EventArgs e)
        {
            this.CreateNewItem(Data.PasswordData.ItemTypeEnum.Wallet);
        }

        private void IdentityItem_Click(object sender, EventArgs e)
        {
            this.CreateNewItem(Data.PasswordData.ItemTypeEnum.Identity);
        }

        private void SettingBtn_Click(object sender, EventArgs e)
        {
            this.Setting();
        }

        private void ItemList_SelectionChanged(object sender, EventArgs e)
        {
            this.UpdateDetailPanel();
        }

        private void DetailCtl_FavoriteChanged(bool checkstatus)
        {
            this.OnFavoriteChanged(checkstatus);
        }

        private void DetailCtl_EditBtnClicked(object sender, EventArgs e)
        {
            this.EditData();
        }

        private void ItemList_CellDoubleClick(object sender,
            DataGridViewCellEventArgs e)
        {
            this.EditData();
        }
        
        private void DetailCtl_DeleteBtnClicked(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// No row stays selected after the user sorts, so the detail panel clears through
        /// SelectionChanged.
        /// </summary>
        private void ItemList_Sorted(object sender, EventArgs e)
        {
            this.ItemList.ClearSelection();
        }

        /// <summary>
        /// Fires every tick while the form is inactive; the panel locks once CheckTime reports the
        /// interval has passed.
        /// </summary>
        private void LockTimer_Tick(object sender, EventArgs e)
        {
            if (this.m_autolocktimer.CheckTime(DateTime.Now))
            {
                this.Lock(false);
            }
        }

        private void AddFolderItem_Click(object sender, EventArgs e)
        {
            this.AddFolder();
        }

        private void DeleteFolderItem_Click(object sender, EventArgs e)
        {
            this.DeleteFolder();
        }

        private void SortItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.FolderView.SelectedNode;
            // Assigning a new sorter makes the TreeView sort all nodes at once. The selection is
            // saved and set back so it stays on the same folder.
            this.FolderView.TreeViewNodeSorter = new CustomSorter();
            this.FolderView.SelectedNode = node;
        }

        /// <summary>
        /// A click of any button selects the node under the pointer before the context menu opens,
        /// so Add and Delete act on that node. Clicking empty space gives null and clears the
        /// selection. Add then works at the root, and Delete does nothing.
        /// </summary>
        private void FolderView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView view = (sender as TreeView);
            TreeNode node = view.GetNodeAt(e.Location);
            view.SelectedNode = node;
        }

        private void FolderView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.FolderChanged(e.Node);
        }

        /// <summary>
        /// Clearing the text raises TextChanged, which refilters the grid and disables this button.
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            this.SearchTxt.Clear();
            this.SearchTxt.Focus();
        }

        /// <summary>
        /// The filter is rebuilt on every keystroke, and the Clear button is enabled only while the
        /// box holds text.
        /// </summary>
        private void SearchTxt_TextChanged(object sender, EventArgs e)
        {
            this.Filter();
            if (this.SearchTxt.Text.Equals(string.Empty))
            {
                this.ClearBtn.Enabled = false;
            } else
            {
                this.ClearBtn.Enabled = true;
            }
        }
        #endregion
    }
}
