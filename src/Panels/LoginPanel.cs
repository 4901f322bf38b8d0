/*
 * Builds the panel shown at start-up and when locked. It is a two-column grid of labelled
 * connection fields plus the master password box, filled from the stored connection info by
 * Initialize. The button and the Enter key both run Unlock. Unlock writes the typed connection
 * into the stored info, opens the database connection, and then either creates a master password
 * (when none exists yet) or checks the typed one. It switches to MainPanel only when every step
 * succeeds. Each activation clears and focuses the master password box, so a password typed before
 * a lock does not stay in it.
 */
using System.Drawing;
using System.Windows.Forms;

using Common.Dialog;
using Common.Manager;
using Common.Panels;

using App.Data;
using App.Data.Database;
using App.Manager;

namespace App.Panels
{
    /// <summary>起動時とロック時のパネル(データベース接続とマスターパスワード)</summary>
    public class LoginPanel : BasePanel
    {
        /// <summary>
        /// Labels go in column 0 and inputs in column 1. AddField advances RowCount, so it always
        /// points at the next free row.
        /// </summary>
        protected TableLayoutPanel m_layout = new TableLayoutPanel();
        protected TextBox ServerTxt;
        protected NumericUpDown PortNum;
        protected TextBox DatabaseTxt;
        protected TextBox UserTxt;
        protected TextBox DBPasswordTxt;
        protected TextBox PasswordTxt;
        protected Button UnlockBtn = new Button();

        public LoginPanel() : base()
        {
            Name = "LoginPanel";
            BackButtonVisible = false;

            m_layout.ColumnCount = 2;
            m_layout.AutoSize = true;
            m_layout.Location = new Point(300, 200);
            ServerTxt = AddField("サーバー", "ServerTxt", new TextBox());
            // The upper limit is set here; the lower limit stays at the NumericUpDown default of
            // 0.
            PortNum = AddField("ポート", "PortNum", new NumericUpDown() { Maximum = 65535 });
            DatabaseTxt = AddField("データベース", "DatabaseTxt", new TextBox());
            UserTxt = AddField("ユーザー", "UserTxt", new TextBox());
            DBPasswordTxt = AddField("パスワード", "DBPasswordTxt", new TextBox() { PasswordChar = '●' });
            PasswordTxt = AddField("マスターパスワード", "PasswordTxt", new TextBox() { PasswordChar = '●' });

            UnlockBtn.Name = "UnlockBtn";
            UnlockBtn.Text = "ロック解除";
            UnlockBtn.Width = 250;
            UnlockBtn.AutoSize = true;
            UnlockBtn.Click += (sender, e) => Unlock();
            // Added after the six AddField calls, so RowCount is 6 and the button sits in the
            // input column under the last box.
            m_layout.Controls.Add(UnlockBtn, 1, m_layout.RowCount);
            Controls.Add(m_layout);
        }

        /// <summary>
        /// Puts a label in column 0 and the control in column 1 of the current row, then
        /// post-increments RowCount so the next call gets a new row. For example, the sixth call
        /// uses row 5 and leaves RowCount at 6. It returns the same control so the constructor can
        /// keep it in a field.
        /// </summary>
        protected T AddField<T>(string label, string name, T control) where T : Control
        {
            control.Name = name;
            control.Width = 250;
            m_layout.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, m_layout.RowCount);
            m_layout.Controls.Add(control, 1, m_layout.RowCount++);
            return control;
        }

        public override void Initialize()
        {
            // An empty DBInfo is created when none is stored, so the fields below can read it and
            // Unlock can later call SetInfo on it.
            DBInfoItem dbinfo = DataManager.GetInstance().DataItem("データベース情報管理") as DBInfoItem;
            if (dbinfo.DBInfo == null)
            {
                dbinfo.DBInfo = new DBInfo();
            }

            ServerTxt.Text = dbinfo.DBInfo.Server;
            // Assigning a PortNo outside 0..65535 to Value makes NumericUpDown throw.
            PortNum.Value = dbinfo.DBInfo.PortNo;
            DatabaseTxt.Text = dbinfo.DBInfo.Database;
            UserTxt.Text = dbinfo.DBInfo.User;
            DBPasswordTxt.Text = dbinfo.DBInfo.Password;
        }

        public override void OnAfterPanelActive(bool isHistoryBacking, params object[] param)
        {
            // Runs on every activation, including after a lock, so the master password must be
            // typed again each time.
            PasswordTxt.Clear();
            PasswordTxt.Focus();
        }

        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter does the same as clicking the unlock button.
            if (e.KeyCode == Keys.Enter)
            {
                Unlock();
            }
        }

        /// <summary>接続を保存してデータベースに接続し、マスターパスワードを設定または確認する</summary>
        protected void Unlock()
        {
            DataManager dm = DataManager.GetInstance();

            DBInfoItem dbinfo = dm.DataItem("データベース情報管理") as DBInfoItem;
            // The typed values are written and frozen before the connection is tried, so they are
            // stored even if the connection then fails.
            dbinfo.DBInfo.SetInfo(ServerTxt.Text, (int)PortNum.Value, DatabaseTxt.Text, UserTxt.Text, DBPasswordTxt.Text);
            dbinfo.Freeze();

            // A false result ends the unlock and leaves this panel shown. The cast requires the
            // manager to be a DataManagerDB.
            if (!(dm as DataManagerDB).DBManager.StartConnection(this))
            {
                return;
            }

            SystemDataItem system = dm.DataItem("システムデータ管理") as SystemDataItem;
            // When no master password is stored, CreatePassword runs and PasswordTxt is not
            // checked at all. A false result stops the unlock.
            if (!system.ExistPassword())
            {
                if (!system.CreatePassword())
                {
                    return;
                }
            }
            else if (!system.CheckPassword(PasswordTxt.Text))
            {
                // A wrong master password shows this error and keeps the panel; using disposes the
                // dialog after it closes.
                using (MessageDialog dialog = new MessageDialog("パスワードが違います。"))
                {
                    dialog.Title = "エラー";
                    dialog.ShowDialog(this);
                }
                return;
            }

            // Reached only after a successful connection and either a newly created or a matching
            // master password.
            ChangeView("MainPanel");
        }
    }
}
