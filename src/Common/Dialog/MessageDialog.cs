/*
 * Shows a message with a single OK button, which is also the button the Enter key presses.
 */
using System.Windows.Forms;

namespace Common.Dialog
{
    /// <summary>メッセージダイアログ</summary>
    public class MessageDialog : BaseDialog
    {
        public MessageDialog()
        {
            AddButton("OK", DialogResult.OK);
        }

        public MessageDialog(string message) : this()
        {
            Message = message;
        }
    }
}
