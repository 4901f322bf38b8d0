/*
 * Holds the master password in memory and checks, creates or detects it against the hash stored in
 * systemdata under the key masterpassword. CheckPassword and CreatePassword set the in-memory copy
 * only after a match or a successful write. PasswordDataItem reads that copy to serialize entries.
 */
using System;
using System.Linq;

using App.Data.Database;

using Common.Data;
using Common.Util.Crypt;
using Common.Manager;

using Common.Dialog;
using System.Windows.Forms;

namespace App.Data
{
    public class SystemDataItem : DataItemBase
    {
        /// <summary>
        /// Stays empty until CheckPassword or CreatePassword succeeds or
        /// PasswordDataItem.ChangePassword replaces it.
        /// </summary>
        protected string m_masterpassword = string.Empty;
        public string MasterPassword
        {
            get { return m_masterpassword; }
            set { m_masterpassword = value; }
        }

        public SystemDataItem()
        {}

        public bool ExistPassword()
        {
            DBSystemDataItem dbitem = (DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem).DataItem("DBシステムデータ管理") as DBSystemDataItem;

            // Only the presence of the row is tested; its content is not examined.
            if (dbitem.LoadData("masterpassword", DBSystemDataItem.ColumnSystemData.bvalue.ToString()) == null)
            {
                return false;
            }

            return true;
        }

        public bool CheckPassword(string password)
        {
            DBSystemDataItem dbitem = (DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem).DataItem("DBシステムデータ管理") as DBSystemDataItem;

            byte[] hashpassword = Hash.GetSHA512(password);
            byte[] data = dbitem.LoadData("masterpassword", DBSystemDataItem.ColumnSystemData.bvalue.ToString());

            // The hashes are compared byte by byte. If no row exists, data is null and
            // SequenceEqual throws ArgumentNullException, so ExistPassword should be called first.
            bool result = hashpassword.SequenceEqual(data);
            if (result)
            {
                m_masterpassword = password;
            }
            return result;
        }

        public bool CreatePassword()
        {
            Form mainform = DataManager.GetInstance().MainForm;

            string password = string.Empty;
            using (PasswordDialog passwordDialog = new PasswordDialog())
            {
                passwordDialog.Message = "マスターパスワードを設定してください。";

                if (passwordDialog.ShowDialog(mainform) != DialogResult.OK)
                {
                    return false;
                }

                password = passwordDialog.Password;
            }

            string confpass = string.Empty;
            using (PasswordDialog passwordDialog = new PasswordDialog())
            {
                passwordDialog.Message = "確認の為、もう一度マスターパスワードを入力してください。";

                if (passwordDialog.ShowDialog(mainform) != DialogResult.OK)
                {
                    return false;
                }

                confpass = passwordDialog.Password;
            }

            // The two entries must match exactly. A mismatch shows an error and stores nothing.
            if (password != confpass)
            {
                using (MessageDialog messageDialog = new MessageDialog())
                {
                    messageDialog.Title = "エラー";
                    messageDialog.Message = string.Format("パスワードが一致しません。");

                    messageDialog.ShowDialog(mainform);
                }

                return false;
            }

            // Only the hash goes to the bvalue column, while the plain password is kept in memory.
            if (((DataManager.GetInstance().DataItem("データベースデータ管理") as DBDataItem).DataItem("DBシステムデータ管理") as DBSystemDataItem).UpdateData("masterpassword", Hash.GetSHA512(password), DBSystemDataItem.ColumnSystemData.bvalue) == false)
            {
                return false;
            }

            using (MessageDialog messageDialog = new MessageDialog())
            {
                messageDialog.Title = "成功";
                messageDialog.Message = string.Format("マスターパスワードを設定しました。");

                messageDialog.ShowDialog(mainform);
            }

            // メモリ上で保持
            m_masterpassword = password;

            return true;
        }
    }
}
