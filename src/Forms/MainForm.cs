/*
 * Main window that plugs the database-backed data manager into the BaseForm startup hooks and sets
 * the window icon from an embedded resource just before the form is first shown.
 */
using System.Drawing;
using System.Windows.Forms;

using Common.Util;
using Common.Dialog;
using Common.Manager;
using Common.Forms;

using App.Data;
using App.Data.Database;
using App.View;
using App.Manager;
using App.Manager.Database;

namespace App.Forms
{
    /// <summary>メインフォーム</summary>
    public partial class MainForm : BaseForm
    {
        /// <summary>コンストラクタ</summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>データマネージャ作成</summary>
        protected override void CreateDataManager()
        {
            new DataManagerDB();
        }

        /// <summary>ビュー生成</summary>
        protected override void CreateView()
        {
            m_viewlist = new View.View().PanelList;
        }

        /// <summary>フォームが表示される直前</summary>
        protected override bool BeforeActivate()
        {
            // With inresourcedir false the manifest name looked up is "App.App.ico" rather than
            // "App.Resources.App.ico"; returning true lets activation go on.
            this.Icon = new Icon(DataManager.GetInstance().GetResourceStream("App.ico", false));
            return true;
        }
    }
}
