/*
 * Tests locking and settings: manual lock with Ctrl+L, reloading items on unlock, and auto-lock
 * while the form is inactive. They also cover saving the auto-lock time only on OK, the program
 * info text, and changing the master password with re-encryption. Form events are raised with
 * UI.Invoke on the protected handlers. Tests that change the stored auto-lock time set it back to
 * 180 before finishing.
 */
using System;
using System.Windows.Forms;
using Xunit;

using Common.Manager;

using App.Data;
using App.Forms;
using App.Manager;
using App.Panels;
using App.UserControls;

namespace App.Tests
{
    public class LockSettingTests
    {
        /// <summary>
        /// Returns the local system data item that holds the auto-lock time.
        /// </summary>
        private static LocalSystemDataItem Local()
        {
            return (LocalSystemDataItem)DataManager.GetInstance().DataItem("ローカルシステムデータ管理");
        }

        [Fact]
        public void LockShowsTheLockPanelAndStopsTheTimers()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                MainPanel panel = ItemTests.Panel(form);
                Timer codes = UI.Field<Timer>(ItemTests.Detail(panel), "m_timer");
                // The code timer is running while the main panel is shown.
                Assert.True(codes.Enabled);

                // Deactivate, then Ctrl+L: the lock must show LoginPanel with an empty master
                // password box, and stop both the code timer and the panel's LockTimer.
                UI.Invoke(form, "OnDeactivate", EventArgs.Empty);
                UI.Invoke(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.L));
                Assert.True(UI.Shown(form, "LoginPanel"));
                Assert.Equal("", UI.Find<TextBox>(form, "PasswordTxt").Text);
                Assert.False(codes.Enabled);
                Assert.False(UI.Field<Timer>(panel, "LockTimer").Enabled);
                form.Close();
            });
        }

        [Fact]
        public void UnlockKeepsOnlyTheItemsStoredNow()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                ItemTests.New(ItemTests.Panel(form), "LoginItem", "mail");
                // The rows are deleted directly in the database. Unlocking must reload from it, so
                // the cached item is gone and the list is empty.
                UI.Execute("DELETE FROM PasswordManagerTest.items");

                UI.Invoke(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.L));
                UI.Unlock(form, UI.Master);
                Assert.Empty(((PasswordDataItem)DataManager.GetInstance().DataItem("パスワードデータ管理")).ItemList);
                form.Close();
            });
        }

        [Fact]
        public void AutoLockOnceTheTimePassesWhileInactive()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                // One-second auto-lock: after reactivating, 1.5 s passes without a lock, while 1.5
                // s spent inactive shows LoginPanel.
                Local().SetData("自動ロック時間", 1);

                UI.Invoke(form, "OnDeactivate", EventArgs.Empty);
                UI.Invoke(form, "OnActivated", EventArgs.Empty);
                UI.Wait(1500);
                Assert.True(UI.Shown(form, "MainPanel"));

                UI.Invoke(form, "OnDeactivate", EventArgs.Empty);
                UI.Wait(1500);
                Assert.True(UI.Shown(form, "LoginPanel"));
                // Put back to 180 for later tests.
                Local().SetData("自動ロック時間", 180);
                form.Close();
            });
        }

        [Fact]
        public void SettingsKeepTheAutoLockTimeOnlyOnOKAndShowTheProgram()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                string info = null;
                decimal shown = 0;
                // Ctrl+P opens the settings; the info text is read and 5 is accepted with OK.
                // Reopening with SettingBtn shows 5, and 7 is then discarded with Cancel.
                UI.Do(() => UI.Invoke(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.P)), f =>
                {
                    info = UI.Find<Label>(f, "InfoLbl").Text;
                    UI.Find<NumericUpDown>(f, "AutoLockNum").Value = 5;
                    UI.OK()(f);
                });
                UI.Do(() => UI.Field<Button>(ItemTests.Panel(form), "SettingBtn").PerformClick(), f =>
                {
                    shown = UI.Find<NumericUpDown>(f, "AutoLockNum").Value;
                    UI.Find<NumericUpDown>(f, "AutoLockNum").Value = 7;
                    UI.Cancel(f);
                });
                Assert.Equal("パスワード管理\nバージョン 1.0.0.0", info);
                Assert.Equal(5, shown);
                form.Close();

                // A new DataManagerDB reads the stored settings again, so 5 must have been saved;
                // it is then set back to 180 and frozen.
                new DataManagerDB();
                Assert.Equal(5, Local().GetDecimalData("自動ロック時間"));
                Local().SetData("自動ロック時間", 180);
                Local().Freeze();
            });
        }

        [Fact]
        public void MasterPasswordChangeReencryptsTheItems()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                ItemTests.New(ItemTests.Panel(form), "LoginItem", "mail", "user", "テキスト", "alice");
                ItemTests.New(ItemTests.Panel(form), "LoginItem", "chat");
                // The page is built on its own only to reach its button, which works through the
                // password data item.
                Button change = UI.Find<Button>(new SecuritySettingPageControl(), "ChangePasswordBtn");

                // A wrong current password is rejected, then two different new passwords are
                // rejected, and finally matching ones are accepted.
                UI.Do(() => UI.Click(change), UI.OK("wrong"), UI.OK());
                Assert.Equal("パスワードが違います。", UI.Messages[1]);
                UI.Do(() => UI.Click(change), UI.OK(UI.Master), UI.OK("new-1"), UI.OK("new-2"), UI.OK());
                Assert.Equal("パスワードが一致しません。", UI.Messages[3]);
                UI.Do(() => UI.Click(change), UI.OK(UI.Master), UI.OK("new-1"), UI.OK("new-1"), UI.OK());
                Assert.Equal("マスターパスワードを変更しました。", UI.Messages[3]);
                form.Close();

                form = UI.Start();
                // After a restart the old master password fails and LoginPanel stays; the new one
                // opens the items with their values readable.
                UI.Unlock(form, UI.Master, UI.OK());
                Assert.True(UI.Shown(form, "LoginPanel"));
                UI.Unlock(form, "new-1");
                MainPanel panel = ItemTests.Panel(form);
                ItemTests.Select(panel, 1, "mail");
                Assert.Equal(new[] { "chat", "mail" }, ItemTests.Titles(panel));
                Assert.Equal("alice", UI.Field<DataGridView>(ItemTests.Detail(panel), "m_list")[1, 0].Value);
                form.Close();
            });
        }
    }
}
