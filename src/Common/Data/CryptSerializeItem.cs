/*
 * Turns any serializable object into AES-encrypted bytes and back again. The key comes from a
 * password and the salt held by the DataManager instance. Save and Load both call CreateAes, so
 * each side derives the same key. The random IV is not derived, so Save writes it in front of the
 * ciphertext and Load reads it back before decrypting.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

using Common.Manager;

namespace Common.Data
{
    /// <summary>シリアライズして暗号化するデータ管理</summary>
    public class CryptSerializeItem : DataItemBase
    {
        /// <summary>シリアライズして暗号化(先頭にIV)</summary>
        public byte[] Save(object item, string password)
        {
            using (Aes aes = CreateAes(password))
            using (MemoryStream stream = new MemoryStream())
            {
                // The IV is written first and unencrypted, so Load can read exactly BlockSize / 8
                // bytes (16 for AES) before the ciphertext starts.
                stream.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypt = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    new BinaryFormatter().Serialize(crypt, item);
                }
                // ToArray runs only after the CryptoStream is disposed, which writes the final
                // padded block; a closed MemoryStream still returns its bytes.
                return stream.ToArray();
            }
        }

        /// <summary>復号化して復元(失敗時はnull)</summary>
        public object Load(byte[] data, string password)
        {
            try
            {
                using (Aes aes = CreateAes(password))
                using (MemoryStream stream = new MemoryStream(data))
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    stream.Read(iv, 0, iv.Length);
                    aes.IV = iv;
                    using (CryptoStream crypt = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        return new BinaryFormatter().Deserialize(crypt);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure comes back as null rather than an exception, for example a wrong
                // password, corrupt bytes or a type that cannot be deserialized.
                return null;
            }
        }

        /// <summary>パスワードとソルトから鍵を作成</summary>
        protected Aes CreateAes(string password)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(DataManager.GetInstance().m_cryptsalt)))
            {
                // The key length follows the algorithm's KeySize, so 256 bits gives 32 bytes; the
                // IV that Aes.Create generated is left as it is.
                aes.Key = key.GetBytes(aes.KeySize / 8);
            }
            return aes;
        }
    }
}
