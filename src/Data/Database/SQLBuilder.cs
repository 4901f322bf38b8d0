/*
 * Assembles a SELECT statement from column expressions, a table name and an optional WHERE
 * condition. Callers set Command, FROM and WHERE and call AddSelect, then pass the builder to
 * DBManager.Execute. ToString produces text only when Command is SELECT and returns an empty
 * string otherwise.
 */
using System;
using System.Collections.Generic;

namespace App.Data.Database
{
    public class SQLBuilder
    { 
        #region インナークラス
        public enum SQLCommandType : int
        {
            NONE,           // データなし
            SELECT,         // SELECT
        }
        #endregion


        protected SQLCommandType m_command = SQLCommandType.NONE;
        public SQLCommandType Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        /// <summary>
        /// Select items are kept and emitted in the order AddSelect was called.
        /// </summary>
        protected List<string> m_select = new List<string>();

        protected string m_from = string.Empty;
        public string FROM
        {
            set { m_from = value; }
        }
        protected string m_where = string.Empty;
        public string WHERE
        {
            set { m_where = value; }
        }

        public SQLBuilder()
        {}

        #region SELECT文
        /// <summary>
        /// SELECT項の追加
        /// </summary>
        public void AddSelect(string str)
        {
            m_select.Add(str);
        }

        protected string BuildSelect()
        {
            string sql = "SELECT";  // SELECT文

            m_select.ForEach(delegate(string str) { sql += string.Format(" {0},", str); });  // 要素分ループ
            // Each item is written with a trailing comma, and only the last comma is trimmed. For
            // example, items id and data give SELECT id, data. With no items the text is just
            // SELECT followed by FROM.
            sql = sql.TrimEnd(',');

            sql += string.Format(" FROM {0}", m_from);  // SELECT対象のテーブル名を指定

            // An empty WHERE, which is the default, leaves the clause out.
            if (m_where != string.Empty)
            {
                sql += string.Format(" WHERE {0}", m_where);  // SELECT対象を絞り込むWHERE句
            }

            sql += ";";  // データベースに命令を送信するためには最後に";"が需要

            return sql;
        }
        #endregion


        #region オーバーライド
        /// <summary>
        /// 項目リスト作成
        /// </summary>
        public override string ToString()
        {
            switch (m_command)
            {
                case SQLCommandType.SELECT:
                    return BuildSelect();
                default:
                    break;
            }

            return string.Empty;
        }
        #endregion
    }
}
