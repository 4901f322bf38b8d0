/*
 * Holds application-wide state behind a static instance: app name and version, encryption password
 * and salt, the main form, and a registry of data items by name. A derived class fills in the app
 * info in SetAppInfo and supplies resource access. Dispose, which BaseForm calls when it closes,
 * writes every encrypted file item back.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Common.Data;

namespace Common.Manager
{
    /// <summary>データ管理の基底クラス</summary>
    public abstract class DataManager
    {
        /// <summary>唯一のインスタンス(コンストラクタで設定)</summary>
        protected static DataManager m_manager = null;

        protected Dictionary<string, DataItemBase> m_itemlist = new Dictionary<string, DataItemBase>();

        protected string m_app_name = string.Empty;
        protected CustomVersion m_app_version = null;
        // The data items read these to encrypt their local files.
        protected internal string m_cryptpassword = string.Empty;
        protected internal string m_cryptsalt = string.Empty;

        /// <summary>メインフォーム</summary>
        public Form MainForm { get; set; }

        public string AppName
        {
            get { return m_app_name; }
        }
        public CustomVersion AppVersion
        {
            get { return m_app_version; }
        }

        /// <summary>コンストラクタ</summary>
        protected DataManager()
        {
            // Each new manager replaces the previous one as the instance.
            m_manager = this;
            // SetAppInfo runs from this base constructor, before the derived constructor's body
            // runs, so it can rely only on fields set by initializers.
            SetAppInfo();
        }

        public static DataManager GetInstance()
        {
            return m_manager;
        }

        /// <summary>データ管理の追加</summary>
        public void AddItem(string name, DataItemBase item)
        {
            // Adding an item under an existing name replaces the old item.
            m_itemlist[name] = item;
        }

        /// <summary>データ管理取得</summary>
        public DataItemBase DataItem(string name)
        {
            DataItemBase item;
            // An unknown name gives null, so a caller that casts the result must have registered
            // the item first.
            return m_itemlist.TryGetValue(name, out item) ? item : null;
        }

        protected abstract void SetAppInfo();
        public abstract Stream GetResourceStream(string name);
        public abstract Stream GetResourceStream(string name, bool inresourcedir);
        public abstract Bitmap GetBitmapResource(string name);
        public abstract Image GetBitmapResource(string name, Size size);

        /// <summary>破棄する(ローカル保存データを保存)</summary>
        public virtual void Dispose()
        {
            // Only NonvolatileCryptDataItem items are frozen; items of other kinds are skipped.
            foreach (DataItemBase item in m_itemlist.Values)
            {
                (item as NonvolatileCryptDataItem)?.Freeze();
            }
        }
    }
}
