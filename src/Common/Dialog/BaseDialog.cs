/*
 * Lays out a fixed-size dialog with a message label filling the space and a right-to-left button
 * row docked at the bottom. Derived dialogs can insert their own controls between the two. Derived
 * classes call AddButton and AddContent in their constructors, and the order of those calls
 * decides where buttons and controls land.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.Dialog
{
    /// <summary>ダイアログの基底クラス(タイトル、メッセージ、下部のボタン)</summary>
    public class BaseDialog : Form
    {
        protected Label m_message = new Label();
        protected FlowLayoutPanel m_buttons = new FlowLayoutPanel();

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }
        public string Message
        {
            get { return m_message.Text; }
            set { m_message.Text = value; }
        }

        public BaseDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 150);

            m_message.Dock = DockStyle.Fill;
            m_message.Padding = new Padding(10);
            m_buttons.Dock = DockStyle.Bottom;
            m_buttons.FlowDirection = FlowDirection.RightToLeft;
            m_buttons.Height = 36;
            Controls.Add(m_message);
            Controls.Add(m_buttons);
        }

        /// <summary>ボタン追加(右から順に並ぶ)</summary>
        protected Button AddButton(string text, DialogResult result)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.AutoSize = true;
            // Because the row flows right to left, the first button added sits rightmost. An OK
            // button becomes the Enter-key button and a Cancel button the Esc-key button; a button
            // with None does not close the dialog.
            m_buttons.Controls.Add(button);
            if (result == DialogResult.OK)
            {
                AcceptButton = button;
            }
            else if (result == DialogResult.Cancel)
            {
                CancelButton = button;
            }
            return button;
        }

        /// <summary>メッセージとボタンの間に置く</summary>
        protected void AddContent(Control control, DockStyle dock)
        {
            control.Dock = dock;
            Controls.Add(control);
            // WinForms docks from the highest child index down. Index 1 therefore docks the
            // control after the buttons and before the Fill message at index 0, which takes
            // whatever space is left. Each later call also lands at index 1, so it docks further
            // from the edge than the earlier ones.
            Controls.SetChildIndex(control, 1);
        }
    }
}
