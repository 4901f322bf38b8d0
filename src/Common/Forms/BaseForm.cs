/*
 * Hosts a set of full-size panels and shows one at a time. On load, the derived form creates the
 * DataManager and the panels; every panel is then added hidden and initialized. Unless
 * BeforeActivate refuses, the first panel is shown. ChangeView and Back switch panels after asking
 * the current panel, and activation, deactivation and key events go to whichever panel is showing.
 * Closing the form disposes the DataManager, which saves its stored items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Common.Manager;
using Common.Panels;

namespace Common.Forms
{
    /// <summary>パネルを切り替えて表示するフォームの基底クラス</summary>
    public abstract class BaseForm : Form
    {
        protected List<BasePanel> m_viewlist = new List<BasePanel>();
        protected BasePanel m_current = null;
        protected BasePanel m_previous = null;

        public BaseForm()
        {
            // The form sees key presses before the focused control, so OnKeyDown can pass them on
            // to the current panel.
            KeyPreview = true;
        }

        protected abstract void CreateDataManager();
        protected abstract void CreateView();
        /// <summary>falseでフォームを閉じる</summary>
        protected abstract bool BeforeActivate();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The derived manager's constructor registers the instance, so GetInstance is usable
            // only after this call.
            CreateDataManager();
            DataManager.GetInstance().MainForm = this;
            // タイトルはアプリ名(SetAppInfo)
            Text = DataManager.GetInstance().AppName;
            CreateView();
            foreach (BasePanel panel in m_viewlist)
            {
                panel.Dock = DockStyle.Fill;
                panel.Visible = false;
                Controls.Add(panel);
                // Initialize runs once the panel is on the form, so code in it can reach the form
                // through FindForm.
                panel.Initialize();
            }

            if (!BeforeActivate())
            {
                Close();
                return;
            }
            // m_viewlist must hold at least one panel; the first one is the start view.
            ChangeView(m_viewlist[0], false);
        }

        public void ChangeView(string name, params object[] param)
        {
            // An empty name picks the first panel; any other name picks the first panel whose Name
            // matches.
            ChangeView(name == string.Empty ? m_viewlist[0] : m_viewlist.Find(panel => panel.Name == name), false, param);
        }

        /// <summary>前のパネルに戻る</summary>
        public void Back()
        {
            ChangeView(m_previous, true);
        }

        protected void ChangeView(BasePanel target, bool isHistoryBacking, params object[] param)
        {
            if (m_current != null)
            {
                // A panel that returns false vetoes the switch and stays shown.
                if (!m_current.OnPanelDeactive(isHistoryBacking))
                {
                    return;
                }
                m_current.Visible = false;
            }
            // Only one step of history is kept. After moving from A to B, Back shows A and makes B
            // the previous panel, so a second Back returns to B.
            m_previous = m_current;
            m_current = target;
            target.Visible = true;
            target.OnAfterPanelActive(isHistoryBacking, param);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            m_current?.OnFormActivate();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            m_current?.OnFormDeactivate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            m_current?.OnKeyDown(this, e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // GetInstance can be null if no manager was ever created; Dispose writes each
            // encrypted item back to its file.
            DataManager.GetInstance()?.Dispose();
        }
    }
}
