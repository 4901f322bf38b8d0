/*
 * Persists a single DBInfo through the base class's Save and Load, under the file name dbinfo.dat
 * by default. Freeze writes the current DBInfo and Recycle reads it back.
 */
using Common.Data;


namespace App.Data.Database
{
    public class DBInfoItem : NonvolatileCryptDataItem
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public override string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }
        protected string m_filename = "dbinfo.dat";


        /// <summary>
        /// データベース接続データ
        /// </summary>
        protected DBInfo m_info = null;
        public DBInfo DBInfo
        {
            get { return m_info; }
            set { m_info = value; }
        }

        public DBInfoItem()
        { }

        /// <summary>
        /// データ復元
        /// </summary>
        public override bool Recycle()
        {
            // A load result that is not a DBInfo, including null, leaves m_info null through the
            // as cast and reports failure.
            m_info = this.Load() as DBInfo;
            if (m_info == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// データ保存
        /// </summary>
        public override void Freeze()
        {
            this.Save(m_info);
        }
    }
}
