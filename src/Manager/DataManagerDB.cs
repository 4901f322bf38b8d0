/*
 * Extends the local data manager with MySQL storage: the base constructor registers the local
 * items first, then this constructor adds the connection info and a container of table items.
 * DBManager.CheckTables later reads that container under the key "データベースデータ管理" to decide which
 * tables to create, and Dispose closes the connection before the base cleanup runs.
 */
using Common.Data;

using App.Data;
using App.Data.Database;
using App.Manager.Database;

using MySql.Data.MySqlClient;

namespace App.Manager
{
    /// <summary>DBデータ管理</summary>
    public class DataManagerDB : DataManagerSp
    {
        /// <summary>DB管理</summary>
        public DBManager   DBManager { get { return m_dbmanager; } }
        /// <summary>DB管理</summary>
        protected DBManager m_dbmanager = new DBManager();

        /// <summary>コンストラクタ</summary>
        public DataManagerDB() : base()
        {
            // DB情報作成
            DBInfoItem     dbinfo = new DBInfoItem();
            dbinfo.Recycle();
            Common.Manager.DataManager.m_manager.AddItem("データベース情報管理", dbinfo);
            m_dbmanager = new DBManager();

            DBDataItem     dbdata = new DBDataItem();
            Common.Manager.DataManager.m_manager.AddItem("データベースデータ管理", dbdata);

            // テーブル作成
            DBSystemDataItem system = new DBSystemDataItem();
            dbdata.AddItem("DBシステムデータ管理", system);
            DBPasswordDataItem password = new DBPasswordDataItem();
            dbdata.AddItem("DBパスワードデータ管理", password);
        }

        /// <summary>破棄する</summary>
        public override void Dispose()
        {
            m_dbmanager.CloseConnection();
            base.Dispose();
        }
    }
}
