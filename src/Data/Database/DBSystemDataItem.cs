/*
 * Table handler for systemdata, a key-value table. Each row is addressed by the hash bytes of a
 * name and holds its value in one of three typed columns. LoadData reads one column for a name,
 * and UpdateData upserts one typed value. ChangePassword writes the new master-password hash and
 * the re-serialized items rows in one batch. Like the other handlers, it adds MySqlParameters to
 * the shared DBManager before each Execute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Common.Manager;
using Common.Data;
using Common.Util.Crypt;

using App.Manager;
using App.Manager.Database;

using MySql.Data.MySqlClient;

namespace App.Data.Database
{
    public class DBSystemDataItem : IDBItem
    {
        public string TableName
        {
            get{ return m_tablename; }
        }
        protected string m_tablename = "systemdata";

        /// <summary>
        /// Member names double as column names, because ToString() of a member is pasted into the
        /// SQL. Renaming a member breaks the queries. name is the key column, not a value column
        /// for UpdateData.
        /// </summary>
        public enum ColumnSystemData
        {
            name,
            bvalue,
            ivalue,
            tvalue,
        }

        public DBSystemDataItem()
        {}

        /// <summary>
        /// テーブル作成
        /// </summary>
        public string CreateTable()
        {
            // The name column holds the hash bytes of a key rather than the plain key.
            string sql = string.Empty
                + "CREATE TABLE IF NOT EXISTS"                              // テーブル作成
                + string.Format(" {0} (", m_tablename)                      // テーブル名
                + " name VARBINARY(64),"                                    // 名前
                + " bvalue VARBINARY(64),"                                  // BLOB値
                + " ivalue BIGINT,"                                         // 整数値
                + " tvalue LONGTEXT"                                        // 文字列値
                + ", PRIMARY KEY ("
                + " name"                                                   // 名前
                + " )"                                                      // プライマリキー作成終了
                + " );";                                                    // テーブル作成終了

            return sql;
        }

        public byte[] LoadData(string name, string column)
        {
            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;

            SQLBuilder builder = new SQLBuilder();
            builder.Command = SQLBuilder.SQLCommandType.SELECT;
            builder.AddSelect(column);
            builder.FROM = string.Format("{0}", m_tablename);
            builder.WHERE = string.Format("name = ?name");

            // The plain name never reaches the table. Lookups hash it exactly as UpdateData does,
            // and both sides must agree for the row to be found.
            dbmanager.Parameters.Add(new MySqlParameter("?name", Hash.GetSHA512(name)));

            SQLResult result = dbmanager.Execute(builder);
            // When no row matches, the method returns null, which SystemDataItem.ExistPassword
            // uses to detect that no master password is stored.
            if (result.Result.Count == 0)
            {
                return null;
            }

            return (byte[])result.GetValue(0, 0);
        }

        public bool UpdateData(string name, object value, ColumnSystemData type)
        {
            string sql = string.Empty;

            // The column comes from the enum member. For example, ivalue gives insert into
            // systemdata (name, ivalue) values (?name, ?value) on duplicate key update ivalue =
            // ?value ;
            sql += string.Format( "insert into {0} (name, {1}) values (", m_tablename, type.ToString());
            sql += "?name, ";
            sql += "?value";
            sql += ") on duplicate key update";
            sql += string.Format( " {0} = ?value", type.ToString());
            sql += " ;";

            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;

            dbmanager.Parameters.Add(new MySqlParameter("?name", Hash.GetSHA512(name)));
            // The value object must hold the chosen column's type, or the cast throws
            // InvalidCastException. A boxed long passed for ivalue is one such case. Passing name
            // adds no ?value parameter.
            switch (type)
            {
                case ColumnSystemData.bvalue:
                    dbmanager.Parameters.Add(new MySqlParameter("?value", (byte[])value));
                    break;
                case ColumnSystemData.ivalue:
                    dbmanager.Parameters.Add(new MySqlParameter("?value", (int)value));
                    break;
                case ColumnSystemData.tvalue:
                    dbmanager.Parameters.Add(new MySqlParameter("?value", (string)value));
                    break;
            }

            // MySqlコマンド実行
            if (dbmanager.Execute(sql) == 0)
            {
                return false;
            }

            return true;
        }


        public bool ChangePassword(string password, int[] ids, byte[][] items)
        {
            if (ids.Length == 0 || items.Length == 0 || ids.Length != items.Length)
            {
                return false;
            }

            List<String> sql = new List<string>();

            DBManager dbmanager = (DataManager.GetInstance() as DataManagerDB).DBManager;

            string s = string.Empty;
            s += string.Format( "insert into {0} (name, bvalue) values (", m_tablename);
            s += "?name, ?value";
            s += ") on duplicate key update";
            s += string.Format( " bvalue = ?value");
            s += " ;";

            sql.Add(s);

            // The master password row is written under the hash of the fixed key masterpassword,
            // the same key that SystemDataItem reads and writes.
            dbmanager.Parameters.Add(new MySqlParameter("?name", Hash.GetSHA512("masterpassword")));
            // The stored value is the hash of the new password, which is what
            // SystemDataItem.CheckPassword compares against.
            dbmanager.Parameters.Add(new MySqlParameter("?value", Hash.GetSHA512(password)));

            // The items rows join the same statement list, so the new hash and the re-serialized
            // entries reach the database in one Execute call. Only the table name is taken from
            // the password handler.
            DBPasswordDataItem passwordItem = (DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem).DataItem("DBパスワードデータ管理") as DBPasswordDataItem;

            for (int i = 0; i < ids.Length; ++i)
            {
                s = string.Empty;
                s += string.Format( "insert into {0} (id, data) values (", passwordItem.TableName);
                // Numbered placeholders keep each row's parameters distinct, as in
                // DBPasswordDataItem.UpdateAllData. The unnumbered ?name and ?value belong only to
                // the first statement.
                s += string.Format( "?id{0}, ?data{0}", i);
                s += string.Format( ") on duplicate key update");
                s += string.Format( " data = ?data{0}", i);
                s += " ;";

                dbmanager.Parameters.Add(new MySqlParameter(string.Format("?id{0}", i), ids[i]));
                dbmanager.Parameters.Add(new MySqlParameter(string.Format("?data{0}", i), items[i]));

                sql.Add(s);
            }

            // MySqlコマンド実行
            if (dbmanager.Execute(sql.ToArray()) == 0)
            {
                return false;
            }

            return true;
        }
    }
}
