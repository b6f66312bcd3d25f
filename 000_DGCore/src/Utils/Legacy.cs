using System;
using System.Text;

namespace DG.Common.Utils.Encryption
{
    public enum EncType
    {
        Standard
    }

    /// <summary>The suite's older symmetric text transforms.</summary>
    public static class Legacy
    {
        /// <summary>
        /// XORs the text's UTF-8 bytes with the key's, cycling the key. Encrypting gives hex
        /// digits; decrypting takes them back. The same key reverses the transform.
        /// </summary>
        public static string SimpleCrypt(EncType type, string text, string key, bool encrypt)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? "");
            byte[] data;
            if (encrypt)
            {
                data = Encoding.UTF8.GetBytes(text);
            }
            else
            {
                data = new byte[text.Length / 2];
                for (int i = 0; i < data.Length; i++)
                    data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            for (int i = 0; i < data.Length && keyBytes.Length > 0; i++)
                data[i] ^= keyBytes[i % keyBytes.Length];
            if (!encrypt)
                return Encoding.UTF8.GetString(data);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// Stand-in: the maker's unmangling of its hidden literals is not reproduced here. The
        /// mangled text is handed on unchanged and serves as it is as the transform's key.
        /// </summary>
        public static string UnMangle(string mangled)
        {
            return mangled;
        }
    }
}
