/*
 * UI tests that run MainForm on the helper's single UI thread against a local MySQL server,
 * answering each modal dialog in order and checking the recorded dialog messages. They cover the
 * start on the lock panel, the first unlock that creates the database and master password, refusal
 * of mismatched new passwords, a later unlock, and a failed reconnect.
 */
using Xunit;

using Common.Manager;

using App.Data.Database;
using App.Forms;
using App.Manager;
using App.Manager.Database;

namespace App.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsLockPanel()
        {
            UI.Run(() =>
            {
                MainForm form = UI.Start();
                Assert.Equal("パスワード管理", form.Text);
                Assert.True(UI.Shown(form, "LoginPanel"));
                Assert.False(UI.Shown(form, "MainPanel"));
                form.Close();
            });
        }

        [Fact]
        public void FirstUnlockCreatesDatabaseTablesAndMasterPassword()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                // StartNewVault answers four dialogs: the creation question, the password twice,
                // then this confirmation, so index 3 is the last one.
                Assert.Equal("データベース[PasswordManagerTest]を作成しますか？", UI.Messages[0]);
                Assert.Equal("マスターパスワードを設定しました。", UI.Messages[3]);
                Assert.True(UI.Shown(form, "MainPanel"));
                // Both tables must exist in the new schema; MySQL returns COUNT(*) as a long.
                Assert.Equal(2L, UI.Execute("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'PasswordManagerTest' AND table_name IN ('systemdata', 'items')"));
                form.Close();
            });
        }

        [Fact]
        public void DifferentNewPasswordsAreRefused()
        {
            UI.Run(() =>
            {
                UI.Execute("DROP DATABASE IF EXISTS " + UI.Database);
                MainForm form = UI.Start();
                // An empty master password leads to the new-password prompts; "a" and "b" differ,
                // so the fourth dialog reports the mismatch.
                UI.Unlock(form, "", UI.OK(), UI.OK("a"), UI.OK("b"), UI.OK());
                Assert.Equal("パスワードが一致しません。", UI.Messages[3]);
                Assert.True(UI.Shown(form, "LoginPanel"));
                // The query succeeds, so the table was already created, yet it holds no rows.
                Assert.Equal(0L, UI.Execute("SELECT COUNT(*) FROM PasswordManagerTest.systemdata"));
                form.Close();
            });
        }

        [Fact]
        public void LaterUnlockNeedsTheMasterPassword()
        {
            UI.Run(() =>
            {
                UI.StartNewVault().Close();

                MainForm form = UI.Start();
                // The second start fills in the database name from the first session.
                Assert.Equal(UI.Database, UI.Find<System.Windows.Forms.TextBox>(form, "DatabaseTxt").Text);
                UI.Unlock(form, "wrong", UI.OK());
                Assert.Equal("パスワードが違います。", UI.Messages[0]);
                Assert.True(UI.Shown(form, "LoginPanel"));

                UI.Unlock(form, UI.Master);
                Assert.True(UI.Shown(form, "MainPanel"));
                form.Close();
            });
        }

        [Fact]
        public void FailedReconnectIsReported()
        {
            UI.Run(() =>
            {
                MainForm form = UI.StartNewVault();
                // Takes the live connection settings and manager so the password can be broken
                // without restarting.
                DBInfo dbinfo = (DataManager.GetInstance().DataItem("データベース情報管理") as DBInfoItem).DBInfo;
                DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;
                dbinfo.Password = "wrong";
                dbmanager.CloseConnection();
                // Execute reconnects with the wrong password; two dialogs are answered, and the
                // first carries the server's Access denied text.
                UI.Do(() => dbmanager.Execute("SELECT 1"), UI.OK(), UI.OK());
                Assert.Equal(2, UI.Messages.Count);
                Assert.Contains("Access denied", UI.Messages[0]);
                // Restores the working password on the shared settings object before the form
                // closes.
                dbinfo.Password = "vault";
                form.Close();
            });
        }
    }
}
