namespace QuateLin.Common.Utils
{
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    internal static class Utils
    {
        /// <summary>
        /// The file's MD5 as lower-case hex.
        /// </summary>
        public static string GetMD5HashFromFile(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
        }
    }
}
