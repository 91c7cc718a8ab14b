// Stand-in for the maker's LORVAVEX.EVRERA.BusinessLayer.CLS_Encryption: encrypts the stored
// SMTP password (AES, key derived from this module's own passphrase) as Base64 text.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.EVRERA.BusinessLayer
{
    public static class CLS_Encryption
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("CorreosOutLook.Salt");

        private static SymmetricAlgorithm CreateAlgorithm()
        {
            var aes = Aes.Create();
            using (var key = new Rfc2898DeriveBytes("CorreosOutLook", Salt, 1000))
            {
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);
            }
            return aes;
        }

        public static string Encrypt(string Text)
        {
            if (string.IsNullOrEmpty(Text)) return string.Empty;
            using (var aes = CreateAlgorithm())
            using (var enc = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(Text);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string Text)
        {
            if (string.IsNullOrEmpty(Text)) return string.Empty;
            using (var aes = CreateAlgorithm())
            using (var dec = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(Text);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
