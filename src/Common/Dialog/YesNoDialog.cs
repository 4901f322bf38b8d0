/*
 * Asks a yes/no question. はい returns DialogResult.OK on Enter or click; いいえ returns Cancel, also
 * on Esc, and sits rightmost because it is added first.
 */
using System.Windows.Forms;

namespace Common.Dialog
{
    /// <summary>確認ダイアログ(はい = DialogResult.OK)</summary>
    public class YesNoDialog : BaseDialog
    {
        public YesNoDialog()
        {
            AddButton("いいえ", DialogResult.Cancel);
            AddButton("はい", DialogResult.OK);
        }

        public YesNoDialog(string message) : this()
        {
            Message = message;
        }
    }
}
