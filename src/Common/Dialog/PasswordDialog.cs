/*
 * Asks for a password in a masked text box shown above the Cancel and OK buttons; the caller reads
 * Password after the dialog closes.
 */
using System.Windows.Forms;

namespace Common.Dialog
{
    /// <summary>パスワード入力ダイアログ</summary>
    public class PasswordDialog : BaseDialog
    {
        protected TextBox m_password = new TextBox();

        public string Password
        {
            get { return m_password.Text; }
        }

        public PasswordDialog()
        {
            m_password.Name = "PasswordTxt";
            m_password.PasswordChar = '●';
            AddContent(m_password, DockStyle.Bottom);
            // Focus starts in the text box, so the user can type right away and press Enter to
            // accept.
            ActiveControl = m_password;
            AddButton("キャンセル", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }
    }
}
