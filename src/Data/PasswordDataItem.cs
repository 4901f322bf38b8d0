/*
 * Keeps the password entries in memory, alongside a DataTable of display columns, and keeps both
 * in step with the items table. Recycle loads every row and deserializes it with the master
 * password held by SystemDataItem. AddItem, UpdateItem and DeleteItem write to the database first
 * and change the list and table only on success. ChangePassword verifies the current password,
 * asks for the new one twice and re-serializes every entry in a ProgressDialog. It replaces the
 * in-memory password only after the batch succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using App.Data.Database;

using Common.Data;
using Common.Util.Crypt;
using Common.Manager;

using Common.Util.Convert;

using Common.Dialog;

using System.Windows.Forms;

namespace App.Data
{
    public class PasswordDataItem : CryptSerializeItem
    {
        protected List<PasswordData> m_itemlist = new List<PasswordData>();
        public List<PasswordData> ItemList
        {
            get { return m_itemlist; }
        }

        /// <summary>
        /// The constructor adds the columns. AddRow passes values by position, so the column order
        /// there must match the argument order in AddRow.
        /// </summary>
        protected DataTable m_datatable = new DataTable();
        public DataTable DataTable
        {
            get { return m_datatable; }
        }

        /// <summary>
        /// Recycle sets this form, and AddRow uses it to marshal row additions onto its thread, so
        /// Recycle must run before any row is added.
        /// </summary>
        protected Form m_mainform = null;

        /// <summary>
        /// Icons are resized to this square size before being stored as bytes in the icon column.
        /// </summary>
        protected int m_iconsize = 21;
        public int IconSize
        {
            set { m_iconsize = value; }
        }

        public PasswordDataItem()
        {
            m_datatable.Columns.Add("id", Type.GetType("System.Int32"));
            m_datatable.Columns.Add("icon", Type.GetType("System.Byte[]"));
            m_datatable.Columns.Add("title");
            m_datatable.Columns.Add("lastupdate");
            m_datatable.Columns.Add("type");
            m_datatable.Columns.Add("favorite");
        }


        public bool Recycle()
        {
            m_mainform = DataManager.GetInstance().MainForm;

            SystemDataItem sysitem = DataManager.GetInstance().DataItem("システムデータ管理") as SystemDataItem;

            DBDataItem dbitem = DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem;
            DBPasswordDataItem pwitem = dbitem.DataItem("DBパスワードデータ管理") as DBPasswordDataItem;

            SQLResult result = pwitem.LoadAll();
            m_itemlist.Clear();
            // The list is cleared before the check, so an empty table leaves no entries and
            // returns false.
            if (result.Count == 0) { return false; }

            foreach (byte[] data in result.GetColumnData("data"))
            {
                // Rows that do not come back as PasswordData are skipped instead of failing the
                // whole load.
                PasswordData passwordData = Load(data, sysitem.MasterPassword) as PasswordData;
                if (passwordData != null)
                {
                    m_itemlist.Add(passwordData);
                    AddRow(passwordData);
                }
            }

            return true;
        }

        public bool AddItem(PasswordData item)
        {
            bool result;

            result = SaveItem(item);
            if (result)
            {
                m_itemlist.Add(item);

                AddRow(item);
            }

            return result;
        }
        protected void AddRow(PasswordData data)
        {
            AddRow(
                data.ID,
                Image.ImageToBytes(Image.Resize(data.Icon, m_iconsize, m_iconsize)),
                data.Title,
                data.LastUpdate,
                data.Type,
                data.Favorite);
        }
        protected void AddRow(params object[] values)
        {
            // Wrapping the add in a delegate lets the same code run either directly or through
            // Form.Invoke.
            MethodInvoker invoker = new MethodInvoker(() => { 
                m_datatable.Rows.Add(values);
            });

            // コントロールのInvokeRequiredがtrueの場合はスレッドが異なる
            if (m_mainform.InvokeRequired)
            {
                // スレッドがことなる場合は、Invoke()メソッドを使う
                m_mainform.Invoke(invoker);
            }
            else
            {
                // スレッドが同じ場合は、そのまま呼び出す
                invoker();
            }
        }

        public bool UpdateItem(PasswordData item)
        {
            // Entries are matched by ID. An ID that is not in the list returns false without
            // touching the database.
            int index = m_itemlist.FindIndex((data) => { return (data.ID == item.ID); });
            if (index == -1) { return false; }

            bool result;

            // SaveItem also stamps LastUpdate on the passed item before writing it.
            result = SaveItem(item);
            if (result)
            {
                m_itemlist[index] = item;

                UpdateRow(item);
            }

            return result;
        }
        protected void UpdateRow(PasswordData data)
        {
            // The row for this id is expected to exist, because indexing [0] on an empty Select
            // result throws.
            int index = m_datatable.Rows.IndexOf(m_datatable.Select(string.Format("id = {0}", data.ID))[0]);

            m_datatable.Rows[index]["id"] = data.ID;
            m_datatable.Rows[index]["icon"] = Image.ImageToBytes(Image.Resize(data.Icon, m_iconsize, m_iconsize));
            m_datatable.Rows[index]["title"] = data.Title;
            m_datatable.Rows[index]["lastupdate"] = data.LastUpdate;
            m_datatable.Rows[index]["type"] = data.Type;
            m_datatable.Rows[index]["favorite"] = data.Favorite;
        }

        public bool DeleteItem(PasswordData item)
        {
            int index = m_itemlist.FindIndex((data) => { return (data.ID == item.ID); });
            if (index == -1) { return false; }

            bool result;

            DBDataItem dbitem = DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem;
            DBPasswordDataItem pwitem = dbitem.DataItem("DBパスワードデータ管理") as DBPasswordDataItem;

            // The database delete runs first, and the list and table change only if it reports
            // success.
            result = pwitem.DeleteData(m_itemlist[index].ID);
            if (result)
            {
                m_itemlist.RemoveAt(index);

                m_datatable.Rows.Remove(m_datatable.Select(string.Format("id = {0}", item.ID))[0]);
            }

            return result;
        }

        protected bool SaveItem(PasswordData item)
        {
            DateTime now = DateTime.Now;

            // マスターパスワードの取得
            SystemDataItem sysitem = DataManager.GetInstance().DataItem("システムデータ管理") as SystemDataItem;

            DBDataItem dbitem = DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem;
            DBPasswordDataItem pwitem = dbitem.DataItem("DBパスワードデータ管理") as DBPasswordDataItem;

            int id = item.ID;
            // ID -1 marks a new entry, which gets MAX(id)+1: 8 when the highest id is 7, or 1 on
            // an empty table. The id is written back to the item so later updates hit the same
            // row.
            if (item.ID == -1)
            { // 新規項目の場合
                // 新規IDの取得
                id = pwitem.GetMaxID() + 1;

                // IDの更新 
                item.ID = id;
            }

            // 最終更新時間
            item.LastUpdate = now;

            // The entry is serialized with the current master password and upserted as a single
            // blob.
            return pwitem.UpdateData(id, this.Save(item, sysitem.MasterPassword));
        }


        public bool SaveAllItems()
        {
            SystemDataItem sysitem = DataManager.GetInstance().DataItem("システムデータ管理") as SystemDataItem;

            DBPasswordDataItem pwitem = (DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem).DataItem("DBパスワードデータ管理") as DBPasswordDataItem;

            List<int> ids = new List<int>();
            List<byte[]> items = new List<byte[]>();
            // Every entry is re-serialized and written in one batch. With an empty list,
            // UpdateAllData rejects the empty arrays and this method returns false.
            m_itemlist.ForEach((item) => { ids.Add(item.ID); items.Add(this.Save(item, sysitem.MasterPassword)); });

            return pwitem.UpdateAllData(ids.ToArray(), items.ToArray());
        }

        public bool ChangePassword(IWin32Window owner)
        {
            // マスターパスワードの取得
            SystemDataItem sysitem = DataManager.GetInstance().DataItem("システムデータ管理") as SystemDataItem;


            string password = string.Empty;

            using (PasswordDialog passwordDialog = new PasswordDialog())
            {
                passwordDialog.Message = "現在のパスワードを入力してください。";

                if (passwordDialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                password = passwordDialog.Password;
            }

            // The entered text is compared with the password held in memory, not with the stored
            // hash.
            if (password != sysitem.MasterPassword)
            {
                using (MessageDialog messageDialog = new MessageDialog())
                {
                    messageDialog.Title = "エラー";
                    messageDialog.Message = string.Format("パスワードが違います。");

                    messageDialog.ShowDialog(owner);
                }

                return false;
            }


            using (PasswordDialog passwordDialog = new PasswordDialog())
            {
                passwordDialog.Message = "新しいパスワードを入力してください。";

                if (passwordDialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                password = passwordDialog.Password;
            }

            string confpass = string.Empty;
            using (PasswordDialog passwordDialog = new PasswordDialog())
            {
                passwordDialog.Message = "確認の為、もう一度マスターパスワードを入力してください。";

                if (passwordDialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                confpass = passwordDialog.Password;
            }

            if (password != confpass)
            {
                using (MessageDialog messageDialog = new MessageDialog())
                {
                    messageDialog.Title = "エラー";
                    messageDialog.Message = string.Format("パスワードが一致しません。");

                    messageDialog.ShowDialog(owner);
                }

                return false;
            }


            bool result = false;

            // The re-serialization and batch write run inside the dialog's work delegate, which
            // captures the new password. The result is read only after ShowDialog returns.
            using (ProgressDialog progress = new ProgressDialog(((object sender, DoWorkEventArgs e) =>
            {
                DBSystemDataItem sysdbitem = (DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem).DataItem("DBシステムデータ管理") as DBSystemDataItem;

                List<int> ids = new List<int>();
                List<byte[]> items = new List<byte[]>();
                // Entries are serialized with the new password, while the in-memory master
                // password still holds the old one.
                m_itemlist.ForEach((item) => { ids.Add(item.ID); items.Add(this.Save(item, password)); });

                e.Result = sysdbitem.ChangePassword(password, ids.ToArray(), items.ToArray());
            })))
            {
                progress.Message = "マスターパスワード変更中";
                progress.ProgressBarStyle = ProgressBarStyle.Marquee;

                progress.ShowDialog(owner);

                result = (bool)progress.Result;
            }

            using (MessageDialog messageDialog = new MessageDialog())
            {
                if (result == false)
                {
                    messageDialog.Title = "失敗";
                    messageDialog.Message = string.Format("マスターパスワード変更に失敗しました。");
                }
                else
                {
                    messageDialog.Title = "成功";
                    messageDialog.Message = string.Format("マスターパスワードを変更しました。");
                }

                messageDialog.ShowDialog(owner);
            }

            // On failure the in-memory password stays the old one.
            if (result == false)
            {
                return false;
            }

            // メモリに保持しているパスワードを変更
            sysitem.MasterPassword = password;

            return true;
        }
        
    }
}
