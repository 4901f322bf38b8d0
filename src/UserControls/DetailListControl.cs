/*
 * Shows one selected item: a header with title, favourite box, edit and delete buttons, and a
 * read-only grid of fields with a copy button per row. Header actions are passed to the owner as
 * events, while the control handles copying itself. Both the shown and the copied values go
 * through GetValue, which masks passwords for display and turns authentication-code secrets into
 * the current code. A one-second timer, started and stopped by the owner, rewrites the value
 * column so the codes stay current.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;

using App.Data;

namespace App.UserControls
{
    /// <summary>選択中の項目の表示</summary>
    public class DetailListControl : UserControl
    {
        public delegate void FavoriteChangedDelegate(bool checkstatus);
        public event FavoriteChangedDelegate FavoriteChanged;
        public event EventHandler EditBtnClicked;
        public event EventHandler DeleteBtnClicked;

        protected Label m_title = new Label();
        protected CheckBox m_favorite = new CheckBox();
        protected Button m_editbtn = new Button();
        protected Button m_deletebtn = new Button();
        protected DataGridView m_list = new DataGridView();
        /// <summary>認証コードの更新</summary>
        protected Timer m_timer = new Timer();

        public DetailListControl()
        {
            Panel top = new Panel() { Dock = DockStyle.Top, Height = 36 };
            m_title.Dock = DockStyle.Fill;
            m_title.Font = new System.Drawing.Font(Font.FontFamily, 14F);
            m_favorite.Text = "お気に入り";
            m_favorite.Dock = DockStyle.Right;
            // Hooked to Click rather than CheckedChanged, so setting Checked from SetDetailData
            // does not raise FavoriteChanged.
            m_favorite.Click += (sender, e) => FavoriteChanged?.Invoke(m_favorite.Checked);
            m_editbtn.Text = "編集";
            m_editbtn.Dock = DockStyle.Right;
            m_editbtn.Click += (sender, e) => EditBtnClicked?.Invoke(this, e);
            m_deletebtn.Text = "削除";
            m_deletebtn.Dock = DockStyle.Right;
            m_deletebtn.Click += (sender, e) => DeleteBtnClicked?.Invoke(this, e);
            // The right-docked controls dock in reverse order of adding, so the delete button ends
            // up rightmost and the Fill title takes what is left.
            top.Controls.AddRange(new Control[] { m_title, m_favorite, m_editbtn, m_deletebtn });

            m_list.Dock = DockStyle.Fill;
            m_list.ReadOnly = true;
            m_list.AllowUserToAddRows = false;
            m_list.AllowUserToDeleteRows = false;
            m_list.RowHeadersVisible = false;
            m_list.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_list.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_list.Columns.Add("Title", "項目");
            m_list.Columns.Add("Value", "値");
            m_list.Columns.Add(new DataGridViewButtonColumn() { Name = "Copy", HeaderText = "", Text = "コピー", UseColumnTextForButtonValue = true });
            m_list.CellContentClick += (sender, e) =>
            {
                // Column 2 is the copy button, and RowIndex -1 is the header row. The copied text
                // uses display false, so passwords are copied in clear and codes are computed at
                // the moment of the click.
                if (e.RowIndex >= 0 && e.ColumnIndex == 2)
                {
                    Clipboard.SetText(GetValue(m_list.Rows[e.RowIndex].Tag as PasswordDetailData, false));
                }
            };

            // The grid is added first so the top panel docks first and the Fill grid takes the
            // rest.
            Controls.Add(m_list);
            Controls.Add(top);

            m_timer.Interval = 1000;
            m_timer.Tick += (sender, e) => UpdateValues();

            // The control starts empty with its buttons disabled until an item is set.
            SetDetailData(false);
        }

        /// <summary>項目の表示</summary>
        public void SetDetailData(PasswordData data)
        {
            m_title.Text = data.Title;
            m_favorite.Checked = data.Favorite;
            m_list.Rows.Clear();
            foreach (PasswordDetailData detail in data.DetailList)
            {
                // Rows.Add returns the new row's index. Each row keeps its PasswordDetailData in
                // Tag, where UpdateValues and the copy handler read it back.
                m_list.Rows[m_list.Rows.Add(detail.Title)].Tag = detail;
            }
            // Fills the values at once instead of waiting up to a second for the first tick.
            UpdateValues();
            SetDetailData(true);
        }

        /// <summary>falseで何も表示せずボタンを無効にする</summary>
        public void SetDetailData(bool enabled)
        {
            // With true, only the buttons are enabled and the shown content is kept. With false,
            // the header and rows are also cleared.
            if (!enabled)
            {
                m_title.Text = string.Empty;
                m_favorite.Checked = false;
                m_list.Rows.Clear();
            }
            m_favorite.Enabled = enabled;
            m_editbtn.Enabled = enabled;
            m_deletebtn.Enabled = enabled;
        }

        public void StartTimer()
        {
            m_timer.Start();
        }

        public void StopTimer()
        {
            m_timer.Stop();
        }

        /// <summary>
        /// Rewrites column 1 of every row from its Tag; called from SetDetailData and on every
        /// timer tick.
        /// </summary>
        protected void UpdateValues()
        {
            foreach (DataGridViewRow row in m_list.Rows)
            {
                row.Cells[1].Value = GetValue(row.Tag as PasswordDetailData, true);
            }
        }

        /// <summary>表示(パスワードは伏せ字)またはコピーする値</summary>
        protected string GetValue(PasswordDetailData detail, bool display)
        {
            // Passwords always show eight ● whatever their length. Authentication codes are
            // computed at the current UTC time in both modes, and other types return the stored
            // value.
            switch (detail.Type)
            {
                case PasswordDetailData.DataTypeEnum.Password:
                    return display ? "●●●●●●●●" : detail.Value;
                case PasswordDetailData.DataTypeEnum.Totp:
                    return GetTotp(detail.Value, DateTime.UtcNow);
                default:
                    return detail.Value;
            }
        }

        /// <summary>認証コード(RFC 6238: HMAC-SHA1、30秒、6桁、秘密鍵はBase32)。不正な秘密鍵は空文字</summary>
        public static string GetTotp(string secret, DateTime utc)
        {
            const string base32 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
            List<byte> key = new List<byte>();
            int buffer = 0;
            int bits = 0;
            // Spaces are removed, trailing '=' padding is dropped and letters are upper-cased; any
            // other character makes the result empty. Each character adds 5 bits to buffer.
            // Whenever 8 or more bits are held, the top 8 become a key byte and only the leftover
            // bits stay. For example, two characters give 10 bits: one byte is emitted and 2 bits
            // remain, and leftover bits are dropped when the input ends.
            foreach (char c in secret.Replace(" ", string.Empty).TrimEnd('=').ToUpperInvariant())
            {
                int value = base32.IndexOf(c);
                if (value < 0)
                {
                    return string.Empty;
                }
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    key.Add((byte)(buffer >> bits));
                    buffer &= (1 << bits) - 1;
                }
            }

            // Whole seconds since the Unix epoch are divided by 30 with integer division: 59 s
            // gives counter 1, 60 s gives 2.
            long counter = (long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds / 30;
            byte[] message = BitConverter.GetBytes(counter);
            // The 8-byte counter must be big-endian in the HMAC message, so the bytes are reversed
            // on little-endian machines.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(message);
            }

            using (HMACSHA1 hmac = new HMACSHA1(key.ToArray()))
            {
                byte[] hash = hmac.ComputeHash(message);
                // The low 4 bits of the last hash byte choose an offset from 0 to 15. The four
                // bytes from there form a 31-bit number, with the top bit masked by 0x7f. SHA-1
                // gives 20 bytes, so offset+3 is at most 18. The last six digits are padded with
                // zeros, for example 81804 becomes 081804.
                int offset = hash[hash.Length - 1] & 0x0f;
                int code = ((hash[offset] & 0x7f) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
                return (code % 1000000).ToString("D6");
            }
        }
    }
}
