// Stand-in for the maker's CommonLib.RijndaelCrypt: Rijndael (AES) encryption of a text, Base64 out. The maker's key is
// not known; the stand-in's own key is used.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonLib
{
    public static class RijndaelCrypt
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("CommonLib.RijndaelCrypt stand-in"));

        /// <summary>The text encrypted (AES-256-CBC, a random IV before the cipher text), as Base64.</summary>
        public static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] all = new byte[aes.IV.Length + cipher.Length];
                    aes.IV.CopyTo(all, 0);
                    cipher.CopyTo(all, aes.IV.Length);
                    return Convert.ToBase64String(all);
                }
            }
        }
    }
}
