/*
 * Registry of database table handlers keyed by name. AddItem registers an IDBItem once, DataItem
 * looks one up, and GetTableList reports the table names of all registered handlers in sorted
 * order. Other data classes fetch their table handler from this registry by a fixed name.
 */
using System;
using System.Collections.Generic;

using Common.Data;

namespace App.Data.Database
{
    public class DBDataItem : DataItemBase
    {
        public Dictionary<string, IDBItem> DBItem
        {
            get { return m_dbitem; }
        }
        protected Dictionary<string, IDBItem> m_dbitem = new Dictionary<string, IDBItem>();

        /// コンストラクタ
        public DBDataItem()
        { }

        /// <summary>
        /// DBデータ管理の追加
        /// </summary>
        public void AddItem(string name, IDBItem dbitem)
        {
            // 名前で検索し、Keyがあれば無視する
            if (m_dbitem.ContainsKey(name) == false)
            {
                // A duplicate name keeps the first handler and drops the later one silently, where
                // Dictionary.Add alone would throw.
                m_dbitem.Add(name, dbitem);
            }
        }
        /// <summary>
        /// データ管理取得
        /// </summary>
        public IDBItem DataItem(string name)
        {
            // キーワードで検索し、データ管理取得する
            if (m_dbitem.ContainsKey(name))
            {
                return m_dbitem[name];
            }

            // Unknown names yield null, so callers that cast and dereference the result need the
            // name to be registered first.
            return null;
        }


        /// <summary>
        /// テーブル全表示
        /// </summary>
        public List<string> GetTableList()
        {
            List<string> list = new List<string>();

            foreach (IDBItem item in m_dbitem.Values)
            {
                list.Add(item.TableName);
            }
            // Sorting makes the returned order independent of registration order.
            list.Sort();

            return list;
        }
    }
}
