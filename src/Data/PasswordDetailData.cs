/*
 * A serializable record holding an id, title, value, type and order, written and read under its
 * field names. The nested helper maps DataTypeEnum values to display labels and back. CompareTo
 * orders records by Order and then by ID, so sorting a list gives display order with ID breaking
 * ties.
 */
using System;
using System.Linq;

using System.Runtime.Serialization;


namespace App.Data
{
    [Serializable]
    public class PasswordDetailData : ISerializable, IComparable
    {
        protected ulong m_id = 0;
        public ulong ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        protected string m_title = string.Empty;
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public class DataTypeEnumString
        {
            /// <summary>
            /// Labels are indexed by the DataTypeEnum value, so this array must follow the enum's
            /// member order.
            /// </summary>
            protected static string[] list = { "テキスト", "パスワード", "ノート", "リンク", "認証コード", };

            public static string GetString(DataTypeEnum value)
            {
                return list[(int)value];
            }

            public static string GetString(int value)
            {
                // Out-of-range numbers fall back to the Text label instead of throwing. For
                // example, 7 returns the label at index 0.
                try { return list[value]; }
                catch { return list[(int)DataTypeEnum.Text]; }
            }
            public static string GetString(string name)
            {
                // Names are parsed case-insensitively, so "note" resolves to Note. An unknown name
                // makes Enum.Parse throw.
                return GetString((int)Enum.Parse(typeof(DataTypeEnum), name, true));
            }

            public static DataTypeEnum GetEnum(string str)
            {
                // An unknown label makes FindIndex return -1, which becomes the undefined enum
                // value -1 rather than an exception.
                return (DataTypeEnum)Enum.ToObject(typeof(DataTypeEnum), list.ToList().FindIndex(delegate(string item) { return item.Equals(str); }));
            }


        }
        public enum DataTypeEnum 
        {
            Text,
            Password,
            Note,
            Link,
            Totp,
        }

        protected DataTypeEnum m_type = DataTypeEnum.Text;
        public DataTypeEnum Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        protected string m_value = string.Empty;
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        protected int m_order = 0;
        public int Order
	    {
            get { return m_order; }
            set { m_order = value; }
	    }


        // コンストラクタ
        public PasswordDetailData()
        { }

        // デシリアライズ処理の実装
        public PasswordDetailData(SerializationInfo info, StreamingContext context)
        {
            m_id = (ulong)info.GetValue("m_id", typeof(ulong));
            m_title = (string)info.GetValue("m_title", typeof(string));
            m_type = (DataTypeEnum)info.GetValue("m_type", typeof(DataTypeEnum));
            m_value = (string)info.GetValue("m_value", typeof(string));
            m_order = (int)info.GetValue("m_order", typeof(int));
        }

        // シリアライズ処理の実装
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_id", m_id);
            info.AddValue("m_title", m_title);
            info.AddValue("m_type", m_type);
            info.AddValue("m_value", m_value);
            info.AddValue("m_order", m_order);
        }

        public int CompareTo(object obj)
        {
            PasswordDetailData item = obj as PasswordDetailData;
            // A null or foreign argument makes this instance sort before it.
            if (item == null) return -1;

            // まずはorderで比較する
            int ret = m_order.CompareTo(item.Order);
            if (ret != 0) return (ret);

            // order同じならIDで比較
            return m_id.CompareTo(item.ID);
        }

    }
}
