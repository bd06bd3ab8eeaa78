/*
 * AES-encrypts a UTF-8 string with key and IV derived from password and salt, returning Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace AgentDynamicSetup
{
    class Encryption
    {
        public static string Encrypt(string clearText, string password, string salt)
        {
            Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt));
            Aes aes = Aes.Create();
            aes.Key = keyBytes.GetBytes(32);
            // The IV takes the 16 bytes derived after the key, so swapping these two calls changes
            // both values.
            aes.IV = keyBytes.GetBytes(16);
            byte[] clearBytes = Encoding.UTF8.GetBytes(clearText);
            return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(clearBytes, 0, clearBytes.Length));
        }
    }
}
