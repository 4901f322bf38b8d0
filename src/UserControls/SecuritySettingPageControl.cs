/*
 * A settings page for the auto-lock time in seconds and a master password change button. The
 * number box is filled from the local system data when the page is built. A new value is written
 * back and frozen only when SaveSettings is called. The password change runs at once through the
 * password data item, apart from saving.
 */
using System.Windows.Forms;

using Common.Dialog;
using Common.Manager;

using App.Data;

namespace App.UserControls
{
    /// <summary>セキュリティ設定</summary>
    public class SecuritySettingPageControl : SettingPageControl
    {
        protected NumericUpDown m_autolock = new NumericUpDown();

        public SecuritySettingPageControl()
        {
            Text = "セキュリティ";

            LocalSystemDataItem localsystem = DataManager.GetInstance().DataItem("ローカルシステムデータ管理") as LocalSystemDataItem;

            Label label = new Label() { Text = "自動ロック時間(秒)", Left = 10, Top = 14, AutoSize = true };
            m_autolock.Name = "AutoLockNum";
            m_autolock.Maximum = 86400;
            // Allowed range is 1 to 86400 seconds.
            m_autolock.Minimum = 1;
            m_autolock.Value = localsystem.GetDecimalData("自動ロック時間");
            m_autolock.SetBounds(160, 10, 100, 24);
            Button button = new Button() { Name = "ChangePasswordBtn", Text = "マスターパスワード変更", Left = 10, Top = 50, AutoSize = true };
            button.Click += (sender, e) =>
                (DataManager.GetInstance().DataItem("パスワードデータ管理") as PasswordDataItem).ChangePassword(FindForm());

            Controls.AddRange(new Control[] { label, m_autolock, button });
        }

        public override void SaveSettings()
        {
            LocalSystemDataItem localsystem = DataManager.GetInstance().DataItem("ローカルシステムデータ管理") as LocalSystemDataItem;
            localsystem.SetData("自動ロック時間", m_autolock.Value);
            localsystem.Freeze();
        }
    }
}
