/*
 * Base for data items kept as an encrypted file next to the program. Subclasses name the file,
 * implement Recycle to restore and Freeze to store, and use the Load and Save helpers here. Those
 * helpers add the file path and the DataManager's password to the inherited byte-level methods.
 */
using System;
using System.IO;

using Common.Manager;

namespace Common.Data
{
    /// <summary>プログラムのフォルダのファイルに暗号化して保存するデータ管理</summary>
    public abstract class NonvolatileCryptDataItem : CryptSerializeItem
    {
        public abstract string FileName { get; set; }

        public abstract bool Recycle();
        public abstract void Freeze();

        protected string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName); }
        }

        /// <summary>ファイルから復元(無い、読めない時はnull)</summary>
        protected object Load()
        {
            // A missing file gives null; a file that fails to decrypt or deserialize also gives
            // null, through the inherited Load.
            if (!File.Exists(FilePath))
            {
                return null;
            }
            return Load(File.ReadAllBytes(FilePath), DataManager.GetInstance().m_cryptpassword);
        }

        /// <summary>ファイルに保存</summary>
        protected void Save(object item)
        {
            // The whole file is rewritten on every save.
            File.WriteAllBytes(FilePath, Save(item, DataManager.GetInstance().m_cryptpassword));
        }
    }
}
