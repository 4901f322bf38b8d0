/*
 * Creates one LoginPanel and one MainPanel on construction and returns that same list, in that
 * order, from PanelList.
 */
using System.Collections.Generic;

using Common.Panels;

using App.Panels;

namespace App.View
{
    /// <summary>表示するパネル(最初が起動時のパネル)</summary>
    public class View
    {
        protected List<BasePanel> m_panellist = new List<BasePanel>() { new LoginPanel(), new MainPanel() };
        public List<BasePanel> PanelList
        {
            get { return m_panellist; }
        }
    }
}
