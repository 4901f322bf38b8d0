/*
 * Keeps the character sets used for generated passwords and stores them encrypted in
 * generatepassword.dat. GeneratePasswordData holds the letters, digits and symbols and builds
 * passwords from them. GeneratePasswordDataItem owns one instance, replaces it with the stored
 * copy in Recycle and writes it back in Freeze.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using Common.Data;

namespace App.Data
{
    /// <summary>パスワード生成に使う文字</summary>
    [Serializable]
    public class GeneratePasswordData
    {
        public List<char> Chars = new List<char>();
        public List<char> Digits = new List<char>();
        public List<char> Symbols = new List<char>();

        /// <summary>全ての文字から暗号論的乱数で選んだパスワード</summary>
        public string Generate(int length)
        {
            // All three lists are pooled together, so a character listed twice is picked twice as
            // often.
            List<char> chars = Chars.Concat(Digits).Concat(Symbols).ToList();
            // Four random bytes per character are read as one unsigned 32-bit value.
            byte[] random = new byte[length * 4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }

            StringBuilder password = new StringBuilder();
            for (int i = 0; i < length; ++i)
            {
                // That value modulo the pool size picks the character; with 62 characters, 1000 %
                // 62 = 8 selects chars[8].
                password.Append(chars[(int)(BitConverter.ToUInt32(random, i * 4) % (uint)chars.Count)]);
            }
            return password.ToString();
        }
    }

    /// <summary>パスワード生成データ管理</summary>
    public class GeneratePasswordDataItem : NonvolatileCryptDataItem
    {
        public override string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }
        protected string m_filename = "generatepassword.dat";

        protected GeneratePasswordData m_data = new GeneratePasswordData();
        public GeneratePasswordData Data
        {
            get { return m_data; }
        }

        /// <summary>データ復元</summary>
        public override bool Recycle()
        {
            GeneratePasswordData data = this.Load() as GeneratePasswordData;
            if (data == null)
            {
                // If the file is missing or unreadable, the current data is kept.
                return false;
            }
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
