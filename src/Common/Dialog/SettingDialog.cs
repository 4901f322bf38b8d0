/*
 * Hosts settings pages as tabs. Each SettingPageControl passed to AddPage becomes a tab titled
 * with its Text, and SaveSettings asks every page, in tab order, to store its values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.Dialog
{
    /// <summary>設定ページ(Textがタブ名)</summary>
    public class SettingPageControl : UserControl
    {
        /// <summary>設定保存</summary>
        public virtual void SaveSettings()
        {
        }
    }

    /// <summary>設定ダイアログ</summary>
    public class SettingDialog : BaseDialog
    {
        protected TabControl m_tab = new TabControl();

        public SettingDialog()
        {
            Title = "設定";
            ClientSize = new Size(480, 320);
            // The tab control fills the dialog, so the message label is hidden.
            m_message.Visible = false;
            AddContent(m_tab, DockStyle.Fill);
            AddButton("キャンセル", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }

        public void AddPage(SettingPageControl page)
        {
            TabPage tab = new TabPage(page.Text);
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            m_tab.TabPages.Add(tab);
        }

        /// <summary>各ページの設定保存</summary>
        public void SaveSettings()
        {
            // Every tab must come from AddPage, which places the page as the tab's first control;
            // the cast inside the loop relies on that.
            foreach (TabPage tab in m_tab.TabPages)
            {
                (tab.Controls[0] as SettingPageControl).SaveSettings();
            }
        }
    }
}
