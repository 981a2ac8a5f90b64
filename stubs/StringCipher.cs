// Stand-in for the StringCipher helper the level editor encrypts maps with: AES-256 with a key
// derived from the pass phrase, salt and IV written before the cipher text, all in Base64.
// Encrypt only: the maps are hidden from a reader on purpose.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EncryptStringSample
{
    public static class StringCipher
    {
        public static string Encrypt(string plainText, string passPhrase)
        {
            var salt = RandomNumberGenerator.GetBytes(16);
            using var aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, 10000, HashAlgorithmName.SHA256, 32);
            var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
            return Convert.ToBase64String(salt.Concat(aes.IV).Concat(cipher).ToArray());
        }
    }
}
