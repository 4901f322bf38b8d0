/*
 * Copies a MySqlDataReader's column names and all of its remaining rows into memory, then serves
 * rows, columns and single cells by index or by column name. The constructor reads the reader to
 * its end, so the reader yields no further rows afterwards. Unknown columns give null or an empty
 * list.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace App.Data.Database
{
    public class SQLResult
    {
        public List<object[]> Result { get { return m_result; } }

        public List<string> ColumnList { get { return m_columnlist; } }
        public int ColumnCount { get { return m_columnlist.Count; } }

        public int Count { get { return m_result.Count; } }

        protected List<object[]> m_result = new List<object[]>();

        protected List<string> m_columnlist = new List<string>();

        /// <summary>
        /// Only derived types can call this, and it leaves both lists empty for them to fill.
        /// </summary>
        protected SQLResult() { }

        public SQLResult(MySqlDataReader reader)
        {
            var columncount = reader.FieldCount;

            // Names are stored in ordinal order, so position i in the name list matches position i
            // in every row array.
            for(int i = 0; i < columncount; ++i)
            {
                m_columnlist.Add(reader.GetName(i));
            }
            while (reader.Read())
            {
                object[] rowData = new object[columncount];
                for(int i = 0; i < columncount; ++i)
                {
                    // Each row array holds exactly as many values as there are columns; database
                    // nulls arrive as whatever GetValue returns, normally DBNull.Value.
                    rowData[i] = reader.GetValue(i);
                }
                m_result.Add(rowData);
            }
        }

        public object[] GetRowData(int row)
        {
            if(row >= 0 && row < m_result.Count)
            {
                return m_result[row];
            }
            return null;
        }

        public List<object> GetColumnData(int column)
        {
            List<object> columndata = new List<object>();
            if (column >= 0 && column < ColumnCount)
            {
                foreach (var rowdata in m_result)
                {
                    columndata.Add(rowdata[column]);
                }
            }
            return columndata;
        }

        public List<object> GetColumnData(string columnname)
        {
            // The match is exact and case-sensitive, so an unknown name gives -1, and the index
            // overload turns that into an empty list.
            var columnindex = m_columnlist.FindIndex((string column) => column.Equals(columnname));
            return GetColumnData(columnindex);
        }

        public object GetValue(int row, int col)
        {
            
            if(col >= 0 && col < m_columnlist.Count)
            {
                return GetRowData(row)[col];
            }
            return null;
        }

        public object GetValue(int row, string column)
        {
            // An unknown name gives -1 here, which the column check below turns into null.
            var index = m_columnlist.IndexOf(column);
            return GetValue(row, index);
        }
    }
}
