/*
 * Table handler for the items table, which stores each password entry as an opaque blob under a
 * numeric id. Every method takes the shared DBManager from the DataManager singleton, adds
 * MySqlParameters to its Parameters collection and then runs the statement. The placeholders named
 * in the SQL must therefore match the parameters added just before Execute. Writes use insert ...
 * on duplicate key update, so saving an existing id overwrites that row and a new id inserts one.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Common.Manager;
using Common.Data;

using App.Manager;
using App.Manager.Database;

using MySql.Data.MySqlClient;


namespace App.Data.Database
{
    public class DBPasswordDataItem : IDBItem
    {
        public string TableName
        {
            get{ return "items"; }
        }

        public DBPasswordDataItem()
        {}

        /// <summary>
        /// テーブル作成
        /// </summary>
        public string CreateTable()
        {
            // IF NOT EXISTS makes this statement harmless to repeat. For this table it reads
            // CREATE TABLE IF NOT EXISTS items ( id BIGINT, data LONGBLOB, PRIMARY KEY ( id ) );
            string sql = string.Empty
                + "CREATE TABLE IF NOT EXISTS"                              // テーブル作成
                + string.Format(" {0} (", TableName)                        // テーブル名
                + " id BIGINT,"
                + " data LONGBLOB"
                + ", PRIMARY KEY ("
                + " id"
                + " )"
                + " );";

            return sql;
        }


        public SQLResult LoadAll()
        {
            // -1 is the sentinel for no WHERE clause, so every row is returned.
            return Load(-1);
        }
        public SQLResult Load(int id)
        {
            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;

            SQLBuilder builder = new SQLBuilder();
            builder.Command =  SQLBuilder.SQLCommandType.SELECT;
            builder.AddSelect("*");
            builder.FROM = string.Format("{0}", TableName);
            if (id != -1)
            {
                builder.WHERE = string.Format("id = ?id");
                dbmanager.Parameters.Add(new MySqlParameter("?id", id));
            }

            SQLResult result = dbmanager.Execute(builder);

            return result;
        }

        public bool UpdateData(int id, byte[] item)
        {
            string sql = string.Empty;

            sql += string.Format( "insert into {0} (id, data) values (", TableName);
            sql += "?id, ";
            sql += "?data";
            sql += ") on duplicate key update";
            sql += string.Format( " data = ?data");
            sql += " ;";

            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;
            dbmanager.Parameters.Add(new MySqlParameter("?id", id));
            dbmanager.Parameters.Add(new MySqlParameter("?data", item));

            // MySqlコマンド実行
            if (dbmanager.Execute(sql) == 0)
            {
                // An integer result of 0 from Execute is treated as a failed write.
                return false;
            }

            return true;
        }


        public bool UpdateAllData(int[] ids, byte[][] items)
        {
            // Empty or mismatched arrays are rejected before any SQL is built or any parameter is
            // added.
            if (ids.Length == 0 || items.Length == 0 || ids.Length != items.Length)
            {
                return false;
            }

            DBManager db = (DataManager.GetInstance() as DataManagerDB).DBManager;
            List<string> sql = new List<string>();
            for (int i = 0; i < ids.Length; ++i)
            {
                string s = string.Empty;
                s += string.Format( "insert into {0} (id, data) values (", TableName);
                // Each row gets its own numbered placeholders, so all parameters can share one
                // collection for the batch. For example, i = 2 produces a statement using ?id2 and
                // ?data2.
                s += string.Format( "?id{0}, ?data{0}", i);
                s += string.Format( ") on duplicate key update");
                s += string.Format( " data = ?data{0}", i);
                s += " ;";

                db.Parameters.Add(new MySqlParameter(string.Format("?id{0}", i), ids[i]));
                db.Parameters.Add(new MySqlParameter(string.Format("?data{0}", i), items[i]));

                sql.Add(s);
            }

            // MySqlコマンド実行
            if (db.Execute(sql.ToArray()) == 0)
            {
                // The whole batch goes to Execute as one array of statements, and a zero result
                // means failure.
                return false;
            }

            return true;
        }

        public bool DeleteData(int id)
        {
            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;

            /// SQL作成
            string sql = string.Empty;
            sql += string.Format( "delete from {0} ", TableName);
            // With id -1 no WHERE clause is added, and the statement deletes every row of the
            // table.
            if (id != -1)
            {
                sql += "where id = ?id ";
                dbmanager.Parameters.Add(new MySqlParameter("?id", id));
            }
            sql += " ;";

            /// MySqlコマンド実行
            if (dbmanager.Execute(sql) == 0)
            {
                return false;
            }

            return true;
        }


        public int GetMaxID()
        {
            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;

            SQLBuilder builder = new SQLBuilder();
            builder.Command = SQLBuilder.SQLCommandType.SELECT;
            builder.AddSelect("MAX(id)");
            builder.FROM = string.Format("{0}", TableName);

            // On an empty table MAX(id) returns SQL NULL, which arrives as DBNull.Value and maps
            // to 0, so the first new id becomes 1.
            object result = dbmanager.Execute(builder).GetValue(0, 0);
            if (result == DBNull.Value)
            {
                return 0;
            }

            // The BIGINT value arrives boxed as long. It must be unboxed to long before narrowing,
            // because casting the boxed object straight to int throws InvalidCastException.
            return (int)((long)result);
        }

    }
}
