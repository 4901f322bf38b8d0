/*
 * Registers the application's local data items with the shared manager and serves embedded
 * resources. The constructor adds each item under a fixed key, filling in defaults only when that
 * item's Recycle call returns false. Resource lookups build a manifest name under the "App."
 * prefix, and bitmap loading reuses that lookup, reporting any failure with a dialog and a log
 * entry and returning null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Drawing;

using Common.Data;
using Common.Manager;
using Common.Dialog;

using App.Data;

namespace App.Manager
{
    /// <summary>独自データ管理</summary>
    public class DataManagerSp : DataManager, IDisposable
    {
        /// <summary>コンストラクタ</summary>
        public DataManagerSp() : base()
        {
            // ローカルシステム情報作成
            m_cryptpassword = "<crypt-password>";
            m_cryptsalt = "<crypt-salt>";
            LocalSystemDataItem  localsystem = new LocalSystemDataItem();
            if (!localsystem.Recycle()) {
                localsystem.SetData("自動ロック時間", 180.0M);
            }
            DataManager.m_manager.AddItem("ローカルシステムデータ管理", localsystem);

            SystemDataItem   system = new SystemDataItem();
            DataManager.m_manager.AddItem("システムデータ管理", system);

            PasswordDataItem password = new PasswordDataItem();
            DataManager.m_manager.AddItem("パスワードデータ管理", password);

            GeneratePasswordDataItem genpassword = new GeneratePasswordDataItem();
            // Generator defaults are 52 letters in Chars, 10 digits in Digits and the 32
            // punctuation characters below in Symbols. They are added only when Recycle returns
            // false, so when it returns true the existing sets are not extended.
            if (!genpassword.Recycle()) {
                GeneratePasswordData target = genpassword.Data;
                //大文字小文字英数字のみ
                for (char c = 'a'; c <= 'z'; c++) {
                    target.Chars.Add(c);
                }
                for (char c = 'A'; c <= 'Z'; c++) {
                    target.Chars.Add(c);
                }

                for (char c = '0'; c <= '9'; c++) {
                    target.Digits.Add(c);
                }

                char[] symbols = new char[] {
                    '!', '"', '#', '$', '%', '&', '\'', '(', ')', '-', '=', '^', '~', 
                    '\\', '|', '@', '`', '[', '{', ';', '+', ':', '*', ']', '}', 
                    ',', '<', '.', '>', '/', '?', '_'
                };

                target.Symbols.AddRange(symbols);
            }
            DataManager.m_manager.AddItem("パスワード生成データ管理", genpassword);
        }

        #region 変数

        #endregion

        #region メソッド

        /// <summary>アプリケーション情報取得</summary>
        protected override void SetAppInfo()
        {
            Assembly asm = Assembly.GetExecutingAssembly();

            m_app_name = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute))).Product;

            m_app_version = new CustomVersion(asm.GetName().Version);
        }

        /// <summary>リソース読み込み</summary>
        public override Stream GetResourceStream(string name)
        {
            // Defaults to the Resources folder, so "x.png" resolves to "App.Resources.x.png".
            return GetResourceStream(name, true);
        }
        /// <summary>リソース読み込み</summary>
        public override Stream GetResourceStream(string name, bool inresourcedir)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // Example: name "App.ico" gives "App.App.ico" with inresourcedir false and
            // "App.Resources.App.ico" with true. GetManifestResourceStream returns null for an
            // unknown name, so callers must handle a null stream as well as the caught exceptions.
            string dir = inresourcedir ? "Resources." : "";
            Stream stream = null;

            try {
                stream = asm.GetManifestResourceStream(string.Format("App.{0}{1}", dir, name));
            }
            catch (Exception ex) {
                using (var msgDialog = new MessageDialog()) {
                    msgDialog.Message = ex.Message;
                    msgDialog.ShowDialog();
                }

                Common.Util.Log.Logger.Log(ex);
            }

            return stream;
        }

        /// <summary>画像読み込み</summary>
        public override Bitmap GetBitmapResource(string name)
        {
            Bitmap image = null;

            try {
                // A null stream from a missing resource makes the Bitmap constructor throw, which
                // lands in this catch, so the method returns null after the dialog and the log
                // entry.
                image = new Bitmap(GetResourceStream(name));
            }
            catch (Exception ex) {
                using (var msgDialog = new MessageDialog()) {
                    msgDialog.Message = ex.Message;
                    msgDialog.ShowDialog();
                }
                Common.Util.Log.Logger.Log(ex);
            }

            return image;
        }
        /// <summary>画像読み込み</summary>
        public override Image GetBitmapResource(string name, Size size)
        {
            // Resizes the bitmap from the one-argument overload, so the name is looked up under
            // the Resources prefix.
            return Common.Util.Convert.Image.Resize(GetBitmapResource(name), size);
        }

        #endregion
    }
}
