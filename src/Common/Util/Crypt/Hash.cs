/*
 * Hashes text as UTF-8 with SHA-512 and returns 64 bytes; equal strings give equal hashes.
 */
using System.Security.Cryptography;
using System.Text;

namespace Common.Util.Crypt
{
    /// <summary>ハッシュ計算</summary>
    public static class Hash
    {
        public static byte[] GetSHA512(string text)
        {
            using (SHA512 sha = SHA512.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }
    }
}
