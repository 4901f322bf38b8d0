/*
 * Stores named decimal settings in memory and saves the whole dictionary encrypted in
 * localsystem.dat through Recycle and Freeze.
 */
using System.Collections.Generic;

using Common.Data;

namespace App.Data
{
    /// <summary>ローカルシステムデータ(名前付きの数値設定)</summary>
    public class LocalSystemDataItem : NonvolatileCryptDataItem
    {
        public override string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }
        protected string m_filename = "localsystem.dat";

        protected Dictionary<string, decimal> m_data = new Dictionary<string, decimal>();

        public void SetData(string name, decimal value)
        {
            // Setting an existing name overwrites its value.
            m_data[name] = value;
        }

        public decimal GetDecimalData(string name)
        {
            // Reading a name that was never set or restored throws KeyNotFoundException.
            return m_data[name];
        }

        /// <summary>データ復元</summary>
        public override bool Recycle()
        {
            Dictionary<string, decimal> data = this.Load() as Dictionary<string, decimal>;
            if (data == null)
            {
                return false;
            }
            // The restored dictionary replaces the current one, dropping any values set before the
            // restore.
            m_data = data;
            return true;
        }

        /// <summary>データ保存</summary>
        public override void Freeze()
        {
            this.Save(m_data);
        }
    }
}
