/*
 * Base for the panels that BaseForm swaps in one at a time. It supplies a back button and empty
 * hooks that BaseForm calls on panel switches, form activation and key presses. Navigation goes
 * through the hosting form, so a panel must sit on a BaseForm.
 */
using System.Windows.Forms;

using Common.Forms;

namespace Common.Panels
{
    /// <summary>BaseFormに1枚ずつ表示されるパネルの基底クラス</summary>
    public class BasePanel : UserControl
    {
        /// <summary>前のパネルに戻る</summary>
        protected Button BackBtn = new Button();

        protected bool m_backbuttonvisible = true;
        public bool BackButtonVisible
        {
            get { return m_backbuttonvisible; }
            set
            {
                // The flag is stored separately because BackBtn.Visible reads false whenever the
                // panel itself is hidden.
                m_backbuttonvisible = value;
                BackBtn.Visible = value;
            }
        }

        public BasePanel()
        {
            BackBtn.Name = "BackBtn";
            BackBtn.Text = "戻る";
            // The form is looked up when the button is clicked, at which point the panel is on its
            // BaseForm.
            BackBtn.Click += (sender, e) => (FindForm() as BaseForm).Back();
            Controls.Add(BackBtn);
        }

        public virtual void Initialize()
        {
        }

        public virtual void OnAfterPanelActive(bool isHistoryBacking, params object[] param)
        {
        }

        /// <summary>falseで表示中のパネルのままにする</summary>
        public virtual bool OnPanelDeactive(bool isHistoryBacking)
        {
            return true;
        }

        public virtual void OnFormActivate()
        {
        }

        public virtual void OnFormDeactivate()
        {
        }

        public virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>Nameが一致するパネルを表示(空文字は最初のパネル)</summary>
        public void ChangeView(string name, params object[] param)
        {
            (FindForm() as BaseForm).ChangeView(name, param);
        }
    }
}
