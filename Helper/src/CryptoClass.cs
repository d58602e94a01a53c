using System.Security.Cryptography;
using System.Text;

namespace Helper
{
    public static class CryptoClass
    {
        /// <summary>
        /// MD5 of the UTF-8 text as lower-case hex, 32 characters.
        /// </summary>
        public static string CreateMD5(string sInput)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] baHash = md5.ComputeHash(Encoding.UTF8.GetBytes(sInput));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in baHash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Hides a registry value name from a reader; the same name always gives the same text.
        /// </summary>
        public static string encrypt(string sPlain)
        {
            return CreateMD5("Helper.CryptoClass:" + sPlain);
        }
    }
}
