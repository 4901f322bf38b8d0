/*
 * Owns one MySQL connection and runs every statement through it, reopening the connection when it
 * is found closed. StartConnection reads the registered connection info, opens the server
 * connection and calls Init, which checks for or creates the database and creates the missing
 * tables from the registered table items. Callers either fill SQL and Parameters and call Execute,
 * or pass raw strings. Non-select statements run in one transaction per call, and the parameter
 * list is cleared after each run.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using MySql.Data.MySqlClient;

using Common.Data;
using Common.Dialog;
using Common.Manager;
using Common.Util.Log;

using App.Data;
using App.Data.Database;

namespace App.Manager.Database
{
    /// <summary>DB管理</summary>
    public class DBManager
    {
        #region プロパティ

        /// <summary>SQL</summary>
        public SQLBuilder SQL {
            // Execute() reads the command type and text from this builder; Execute(SQLBuilder)
            // replaces it, so the last builder passed stays current.
            get { return m_sql; }
            set { m_sql = value; }
        }
        /// <summary>パラメータ</summary>
        public List<MySqlParameter> Parameters {
            // Parameters added here are attached to the next executed command and then cleared, so
            // they must be filled again before each call.
            get { return m_paramlist; }
            set { m_paramlist = value; }
        }

        #endregion

        #region メンバ定義

        /// <summary>DB接続</summary>
        protected MySqlConnection      m_connection = new MySqlConnection();
        /// <summary>クエリ</summary>
        protected SQLBuilder           m_sql        = new SQLBuilder();
        /// <summary>パラメータ</summary>
        protected List<MySqlParameter> m_paramlist  = new List<MySqlParameter>();

        #endregion

        #region メソッド

        /// <summary>コンストラクタ</summary>
        public DBManager() : base()
        {
            // Subscribing here logs each state change of the shared connection, including the
            // reconnects made by the execute methods.
            m_connection.StateChange += Connection_StateChange;
        }
        /// <summary>接続状態変化</summary>
        private void Connection_StateChange(object sender, System.Data.StateChangeEventArgs e)
        {
            Logger.Log(string.Format("DB接続状態が変化しました。[{0}] -> [{1}]", e.OriginalState, e.CurrentState), Logger.LogType.DETAIL);
        }

        #region DB接続

        /// <summary>接続開始</summary>
        public bool StartConnection(Control owner)
        {
            DBInfo    dbinfo = (DataManager.GetInstance().DataItem("データベース情報管理") as DBInfoItem).DBInfo;

            if (dbinfo == null) {
                return false;
            }

            // The reconnects from the execute methods pass no owner; their dialogs go to the main form.
            owner = owner ?? DataManager.GetInstance().MainForm;

            try {
                // Closing first lets StartConnection run again on an already open connection and
                // apply the new connection string.
                CloseConnection();

                // No database is named in the connection string; Init selects it with "use" after
                // checking it exists.
                // The builder quotes values, so a user or password may hold ';' or '='.
                m_connection.ConnectionString = new MySqlConnectionStringBuilder() {
                    Server = dbinfo.Server, Port = (uint)dbinfo.PortNo, UserID = dbinfo.User, Password = dbinfo.Password, PersistSecurityInfo = true
                }.ConnectionString;

                m_connection.Open();

                Logger.Log("データベース接続を開始しました。", Logger.LogType.DETAIL);

                // The return value is Init's, so a declined database or table prompt reports
                // failure even though the connection stays open.
                return Init(dbinfo, owner);
            }
            catch (MySqlException ex) {
                // MySQL errors go through the local Log, which records the error number and every
                // inner exception; other exceptions use the shared logger directly.
                Log(ex);

                using (var dlg = new MessageDialog(ex.Message)) {
                    dlg.TopMost = true;
                    // owner.Invoke shows the dialog on the UI thread.
                    owner.Invoke(new MethodInvoker(() => {
                        dlg.ShowDialog(owner);
                    }));
                }
            }
            catch (Exception ex) {
                Logger.Log(ex);

                using (var dlg = new MessageDialog(ex.Message)) {
                    dlg.TopMost = true;
                    owner.Invoke(new MethodInvoker(() => {
                        dlg.ShowDialog(owner);
                    }));
                }
            }

            return false;
        }

        /// <summary>接続終了</summary>
        public void CloseConnection()
        {
            //クローズ処理
            if (!IsClosed()) {
                // IsClosed counts a Broken connection as closed, so Close is not called for it and
                // no disconnect is logged.
                m_connection.Close();

                Logger.Log("データベースから切断しました。", Logger.LogType.DETAIL);
            }
        }

        /// <summary>接続状態か</summary>
        public bool IsClosed()
        {
            // Treating Broken as closed makes the execute methods reconnect after a dropped
            // connection instead of using it.
            return m_connection.State == System.Data.ConnectionState.Broken || m_connection.State == System.Data.ConnectionState.Closed;
        }

        #endregion

        #region DB

        /// <summary>DB初期化</summary>
        protected bool Init(DBInfo dbinfo, Control owner)
        {
            // DBの有無確認
            if (!ExistDatabase(dbinfo)) {
                // If the configured name was empty, dbinfo.Database already holds the default name
                // here, because ExistDatabase set it.
                using (var dlg = new YesNoDialog(string.Format("データベース[{0}]を作成しますか？", dbinfo.Database))) {
                    dlg.TopMost = true;

                    bool result = true;
                    // メインスレッドで処理を実行
                    owner.Invoke(new MethodInvoker(() => {
                        if (dlg.ShowDialog(owner) == DialogResult.OK) {
                            CreateDatabase(dbinfo.Database);
                        }
                        else {
                            result = false;
                        }
                    }));

                    if (!result) {
                        return false;
                    }
                }
            }

            // DBの使用を宣言
            DefaultExecute(string.Format("use `{0}`", EscapeIdentifier(dbinfo.Database)));

            // テーブルの確認および作成
            if (!CheckTables()) {
                return false;
            }

            return true;
        }

        /// <summary>DB有無確認</summary>
        protected bool ExistDatabase(DBInfo dbinfo)
        {
            // show databases returns one database name per row, read from column 0.
            string sql = "show databases;";
            var result = SelectExecute(sql);

            if (dbinfo.Database == string.Empty) {
                // This default is written back into dbinfo, so the later use statement and
                // CreateDatabase both work with the same name.
                dbinfo.Database = "PasswordManagerDB";
            }

            return result.GetColumnData(0).Contains(dbinfo.Database);
        }
        /// <summary>DB作成</summary>
        public bool CreateDatabase(string dbname)
        {
            // IF NOT EXISTS lets a repeat call succeed when the database already exists, and true
            // is returned whatever DefaultExecute reports.
            DefaultExecute(string.Format("CREATE DATABASE IF NOT EXISTS `{0}` ;", EscapeIdentifier(dbname)));

            return true;
        }

        /// <summary>識別子のエスケープ</summary>
        private static string EscapeIdentifier(string name)
        {
            // Doubling backticks keeps the name inside the backtick quoting; for example a`b
            // becomes a``b. Null becomes an empty identifier.
            return name == null ? string.Empty : name.Replace("`", "``");
        }

        /// <summary>テーブルの確認および作成</summary>
        protected bool CheckTables()
        {
            // result turns false only when a CREATE TABLE fails; a declined prompt returns false
            // at once.
            bool result = true;

            // テーブル確認
            var item = DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem;
            if (item != null) {
                // テーブルリスト取得
                List<string> list = GetTableList();
                // テーブルリスト一致時は確認不要
                if (list.SequenceEqual(item.GetTableList())) {
                    return true;
                }

                // テーブルリスト不一致時に確認
                if (list.Count > 0) {
                    using (var dlg = new YesNoDialog()) {
                        dlg.Message = "異なるテーブルが存在します。\n続行しますか？";
                        dlg.TopMost = true;

                        Form mainForm = DataManager.GetInstance().MainForm;
                        bool res = true;
                        MethodInvoker invoker = () => {
                            if (dlg.ShowDialog(mainForm) != DialogResult.OK) {
                                res = false;
                            }
                        };

                        // 必要ならメインスレッドから実行
                        if (mainForm.InvokeRequired) {
                            mainForm.Invoke(invoker);
                        }
                        else {
                            invoker();
                        }

                        if (!res) {
                            return false;
                        }
                    }
                }

                // テーブル情報からテーブル作成クエリーを発行
                foreach (IDBItem dbItem in item.DBItem.Values) {
                    // 存在確認
                    if (!ExistTable(dbItem.TableName)) {
                        // DefaultExecute starts from 1 and only ExecuteNonQuery overwrites that
                        // value, so 1 here means the statement did not complete; a successful
                        // CREATE TABLE reports 0.
                        if (DefaultExecute(dbItem.CreateTable()) == 1) { // 返り値は何行影響したか -> 0行になっている為１で比較
                            result = false;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>テーブル一覧取得</summary>
        protected List<string> GetTableList()
        {
            string sql = "show tables;";
            // Each value in column 0 is cast to string, then the list is sorted so it can be
            // compared in order with the registered table list.
            List<string> list = SelectExecute(sql).GetColumnData(0).ConvertAll(name => (string)name);
            list.Sort();
            return list;
        }

        /// <summary>テーブル存在するか</summary>
        protected bool ExistTable(string tablename)
        {
            return GetTableList().Contains(tablename);
        }
        #endregion

        #region execute

        /// <summary>SQL実行</summary>
        public SQLResult Execute()
        {
            SQLResult result = null;

            var command = m_sql.Command;

            // Only SELECT commands produce a result; other commands run through DefaultExecute,
            // and this method then returns null without the affected-row count.
            if (command == SQLBuilder.SQLCommandType.SELECT) {
                result = SelectExecute(m_sql.ToString());
            }
            else {
                DefaultExecute(m_sql.ToString());
            }

            return result;
        }

        /// <summary>SQL実行</summary>
        public SQLResult Execute(SQLBuilder sql)
        {
            m_sql = sql;

            return Execute();
        }
        /// <summary>SQL実行</summary>
        public int Execute(string sql)
        {
            return DefaultExecute(sql);
        }
        /// <summary>SQL実行</summary>
        public int Execute(string[] sqls)
        {
            return DefaultExecute(sqls);
        }

        /// <summary>SQL実行(通常)</summary>
        protected int DefaultExecute(string query)
        {
            // A single statement is wrapped in an array so it gets the same transaction, parameter
            // and error handling as a batch.
            return DefaultExecute(new string[]{query});
        }
        /// <summary>SQL実行(通常)</summary>
        protected int DefaultExecute(string[] queries)
        {
            // A closed or broken connection is reopened with no owner, so any connection dialogs
            // are owned by the main form.
            if (IsClosed()) {
                // 再接続
                StartConnection(null);
            }

            int result = 1;

            using (MySqlCommand command = new MySqlCommand()) {
                try {
                    // All queries share this transaction and one command, and the parameters are
                    // attached once for every query, so a failing statement rolls back the earlier
                    // ones in the same call.
                    MySqlTransaction transaction = m_connection.BeginTransaction();
                    Logger.Log("トランザクションを開始", false, Logger.LogType.DEBUG);

                    command.Connection  = m_connection;
                    command.Transaction = transaction;
                    command.Parameters.AddRange(m_paramlist.ToArray());

                    // DB処理時間計測
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    foreach (string query in queries) {
                        command.CommandText = query;
                        // Only the last statement's count is kept; for example an INSERT affecting
                        // 2 rows followed by an UPDATE affecting 5 returns 5.
                        result = command.ExecuteNonQuery();
                    }
                    stopwatch.Stop();

                    transaction.Commit();
                    Logger.Log(string.Format("トランザクションをコミット[{0}ms]", stopwatch.ElapsedMilliseconds), false, Logger.LogType.DEBUG);

                    // Parameters are cleared on success and on failure, so they apply to one call
                    // only.
                    m_paramlist.Clear();
                    return result;
                }
                catch (Exception ex) {
                    Log(ex, command);

                    // If BeginTransaction threw, there is no transaction to roll back.
                    command.Transaction?.Rollback();
                    Logger.Log("トランザクションをロールバック", false, Logger.LogType.DEBUG);

                    using (var dlg = new MessageDialog(ex.Message)) {
                        dlg.TopMost = true;
                        dlg.ShowDialog();
                    }

                    m_paramlist.Clear();
                }
            }

            // Reached only after a failure; result is 1 if no statement finished, otherwise the
            // count of the last one that did.
            return result;
        }

        /// <summary>select専用実行</summary>
        protected SQLResult SelectExecute(string query)
        {
            if (IsClosed()) {
                // 再接続
                StartConnection(null);
            }

            SQLResult result = null;

            using (MySqlCommand command = new MySqlCommand()) {
                try {
                    command.Connection   = m_connection;
                    command.CommandText  = query;
                    command.Parameters.AddRange(m_paramlist.ToArray());

                    // DB処理時間計測
                    Stopwatch stopwatch = new Stopwatch();
                    stopwatch.Start();
                    MySqlDataReader reader = command.ExecuteReader();
                    stopwatch.Stop();
                    Logger.Log(string.Format("SQL実行時間: {0}ms", stopwatch.ElapsedMilliseconds), Logger.LogType.DEBUG);

                    // SQLResult is built while the reader is open, and the reader is closed before
                    // returning because a connection serves one open reader at a time.
                    result = new SQLResult(reader);
                    reader.Close();

                    m_paramlist.Clear();
                    return result;
                }
                catch (Exception ex) {
                    Log(ex, command);

                    using (var dlg = new MessageDialog(ex.Message)) {
                        dlg.TopMost = true;
                        dlg.ShowDialog();
                    }
                }
                finally {
                    m_paramlist.Clear();
                }
            }

            // Reached only after an error, so a failed select returns null to callers such as
            // ExistDatabase and GetTableList.
            return result;
        }
        #endregion

        #region log

        /// <summary>例外のログを残す</summary>
        protected void Log(Exception ex)
        {
            Log(ex, null);
        }
        /// <summary>例外のログを残す</summary>
        protected void Log(Exception ex, MySqlCommand command)
        {
            List<string> messages = new List<string>();

            // Exceptionの一番深い階層まで順に辿ってリストに格納し，ログに出力する．
            while (ex != null) {
                messages.Add("\n");

                MySqlException myex = ex as MySqlException;
                // The MySQL error number is logged for MySqlException levels and -1 for others;
                // HResult is shown in hex.
                messages.Add(string.Format("Type: {0}[0x{1:x}] [{2}]", ex.GetType().FullName, ex.HResult, myex != null ? myex.Number : -1));

                foreach (string line in ex.Message.Replace("\r\n", "\n").Split('\n')) {
                    messages.Add(string.Format("Message: {0}", line));
                }

                messages.Add(string.Format("  Stack Trace:"));
                messages.AddRange(ex.StackTrace.Replace("\r\n", "\n").Split('\n'));

                ex = ex.InnerException;
            }

            // remove first \n
            messages.Remove("\n");

            // Remove above drops only the first "\n", so the separators between levels stay: an
            // exception with one inner exception logs its own lines, one "\n", then the inner
            // exception's lines.
            Logger.Log(messages.ToArray(), true, Logger.LogType.ERROR);
        }
        #endregion
        #endregion
    }
}
