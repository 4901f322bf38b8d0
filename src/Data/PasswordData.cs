/*
 * Describes one stored password entry: id, icon, title, last update time, category, favorite flag
 * and its detail items. It serializes itself field by field under fixed keys. Once the whole
 * object graph has been read, it sorts the detail list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace App.Data
{
    [Serializable]
    public class PasswordData : ISerializable, IDeserializationCallback
    {
        public class ItemTypeEnumString
        {
            /// <summary>
            /// Labels are indexed by the enum's numeric value, so their order must match
            /// ItemTypeEnum: Login, Wallet, Identity.
            /// </summary>
            protected static string[] list = { "ログイン", "ウォレット", "個人情報", };

            public static string GetString(ItemTypeEnum value)
            {
                return list[(int)value];
            }
        }
        public enum ItemTypeEnum
        {
            Login,
            Wallet,
            Identity,
        }

        protected int m_id = -1;
        /// <summary>ID(-1は新規)</summary>
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        protected Image m_icon = null;
        public Image Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        protected string m_title = string.Empty;
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        /// <summary>
        /// A new entry is stamped with the time it was created.
        /// </summary>
        protected DateTime m_lastupdate = DateTime.Now;
        public DateTime LastUpdate
        {
            get { return m_lastupdate; }
            set { m_lastupdate = value; }
        }

        protected ItemTypeEnum m_type = ItemTypeEnum.Login;
        public ItemTypeEnum Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        protected bool m_favorite = false;
        public bool Favorite
        {
            get { return m_favorite; }
            set { m_favorite = value; }
        }

        protected List<PasswordDetailData> m_detaillist = new List<PasswordDetailData>();
        /// <summary>項目(Order順)</summary>
        public List<PasswordDetailData> DetailList
        {
            get { return m_detaillist; }
        }

        // コンストラクタ
        public PasswordData()
        { }

        // デシリアライズ処理の実装
        public PasswordData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match the ones written in GetObjectData; renaming or dropping a key
            // makes existing files fail to load.
            m_id = (int)info.GetValue("m_id", typeof(int));
            m_icon = (Image)info.GetValue("m_icon", typeof(Image));
            m_title = (string)info.GetValue("m_title", typeof(string));
            m_lastupdate = (DateTime)info.GetValue("m_lastupdate", typeof(DateTime));
            m_type = (ItemTypeEnum)info.GetValue("m_type", typeof(ItemTypeEnum));
            m_favorite = (bool)info.GetValue("m_favorite", typeof(bool));
            m_detaillist = (List<PasswordDetailData>)info.GetValue("m_detaillist", typeof(List<PasswordDetailData>));
        }

        // 項目はリストの復元後に並べる
        public void OnDeserialization(object sender)
        {
            // No comparer is passed, so Sort uses PasswordDetailData's own comparison.
            m_detaillist.Sort();
        }

        // シリアライズ処理の実装
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each field is written under its own name; the icon image and the detail list are
            // serialized along with it.
            info.AddValue("m_id", m_id);
            info.AddValue("m_icon", m_icon);
            info.AddValue("m_title", m_title);
            info.AddValue("m_lastupdate", m_lastupdate);
            info.AddValue("m_type", m_type);
            info.AddValue("m_favorite", m_favorite);
            info.AddValue("m_detaillist", m_detaillist);
        }
    }
}
