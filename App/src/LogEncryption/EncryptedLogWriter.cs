/*
 * Writes log entries to a dated file as Base64 lines, encrypting each entry with an AES key and IV
 * generated per instance. That key pair is stored once per opened file, RSA-encrypted with the
 * public key embedded in EncryptKey. Initialize must succeed before WriteEntry does anything; the
 * first WriteEntry opens the file and writes the key line, and later calls append entry lines and
 * flush on a counter. Close flushes and releases the file and clears the key-written flag, so the
 * next write reopens the file and repeats the key line. DeleteOldFiles prunes the log directory to
 * five files.
 */
namespace LogEncryption
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using LogSettings;
    using Logging;
    using QuateLin.Common.Log;
    using StringResources;

    internal class EncryptedLogWriter : ILogWriter
    {
        /// <summary>
        /// Null until Initialize receives a config; file names, formats, the flush interval and
        /// pruning all read from it.
        /// </summary>
        private EncryptedLogSettings settings;
        private StreamWriter writer;
        private string filePath;
        private int entriesSinceFlush;
        private bool isInitialized;
        /// <summary>
        /// Refers to the currently open file only. Close resets it, so every reopened file starts
        /// its session with a key line, including a file that is appended to.
        /// </summary>
        private bool isKeyWritten;

        /// <summary>
        /// Generated in Initialize with the AesManaged defaults, a 256-bit key and a 128-bit IV, so
        /// the key line carries 48 bytes of key material before RSA encryption.
        /// </summary>
        private byte[] key;
        private byte[] iv;

        /// <summary>
        /// Leading byte of a key line; entry lines start with 0x00 instead, so after Base64
        /// decoding the first byte tells the two kinds of line apart.
        /// </summary>
        private enum KeyTag : byte
        {
            Key = 0x01
        }

        public void DeleteOldFiles()
        {
            if (this.settings == null)
            {
                return;
            }

            try
            {
                // Sorted descending by full path string, so the five files kept are the newest
                // only when FileNameFormat and FileDateFormat make names sort in time order. Any
                // error, such as a locked file, silently ends the pruning.
                var logFiles = Directory.GetFiles(this.settings.LogDirectory, this.settings.SearchPattern, SearchOption.TopDirectoryOnly)
                                               .OrderByDescending(e => e);

                foreach (var file in logFiles.Skip(5))
                {
                    File.Delete(file);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null config leaves earlier state untouched. Settings are stored before the try, so
        /// DeleteOldFiles can run even if creating the directory fails. isInitialized is set only
        /// after both the directory and the key material exist.
        /// </summary>
        public void Initialize(EncryptedLogSettings config)
        {
            if (config == null)
            {
                return;
            }

            this.settings = config;
            try
            {
                if (!Directory.Exists(config.LogDirectory))
                {
                    Directory.CreateDirectory(config.LogDirectory);
                }

                using (var aes = new AesManaged())
                {
                    aes.GenerateKey();
                    aes.GenerateIV();

                    this.key = aes.Key;
                    this.iv = aes.IV;
                }

                this.isInitialized = true;
            }
            catch (Exception ex)
            {
                LogProvider.Log.Error(this, ResourceStrings.GetString(34934), ex);
            }
        }

        public void WriteEntry(string entry)
        {
            // Without a successful Initialize, or for a null or empty entry, nothing is written.
            if (!this.isInitialized || string.IsNullOrEmpty(entry))
            {
                return;
            }

            // If OpenWriter fails, it logs and leaves writer null. The write below then throws
            // inside the try, the entry is dropped, and the next call tries to open the file
            // again.
            if (this.writer == null)
            {
                this.OpenWriter();
            }

            try
            {
                // The key line is flushed at once, so the key is on disk even if the process ends
                // before the next counted flush.
                if (!this.isKeyWritten)
                {
                    this.writer.WriteLine(this.BuildKeyLine());
                    this.writer.Flush();
                    this.isKeyWritten = true;
                }

                this.writer.WriteLine(this.EncryptEntry(entry));

                // The check runs before the increment, and opening the file resets the count to 0.
                // With FlushInterval 3, the flush happens while writing entries 4, 7, 10 and so
                // on; a value of 0 or less flushes on every entry. Lines may also reach disk
                // sooner when the 65536-character buffer fills.
                if (this.entriesSinceFlush >= this.settings.FlushInterval)
                {
                    this.writer.Flush();

                    this.entriesSinceFlush = 0;
                }

                this.entriesSinceFlush++;
            }
            catch
            {
            }
        }

        private void OpenWriter()
        {
            try
            {
                // The current local time, formatted with FileDateFormat in the invariant culture,
                // is passed as argument 0 to FileNameFormat. With FileMode.Append, a later open
                // that yields the same name extends that file, which then holds more than one key
                // line.
                var fileDate = DateTime.Now.ToString(this.settings.FileDateFormat, CultureInfo.InvariantCulture);
                this.filePath = Path.Combine(this.settings.LogDirectory, string.Format(this.settings.FileNameFormat, fileDate));

                // FileShare.Read lets other processes read the log while this writer holds it
                // open.
                var fs = new FileStream(this.filePath, FileMode.Append, FileAccess.Write, FileShare.Read);

                this.writer = new StreamWriter(fs, Encoding.UTF8, 65536);
                this.entriesSinceFlush = 0;
            }
            catch (Exception ex)
            {
                LogProvider.Log.Error(this, ResourceStrings.GetString(35018), ex);
            }
        }

        public void Close()
        {
            if (this.writer == null)
            {
                return;
            }

            try
            {
                // If Flush or Close throws, the error is logged and finally still disposes and
                // drops the writer, so the next WriteEntry opens a fresh stream.
                this.entriesSinceFlush = 0;
                this.writer.Flush();
                this.writer.Close();
            }
            catch (Exception ex)
            {
                LogProvider.Log.Error(this, ResourceStrings.GetString(35128), ex);
            }
            finally
            {
                this.writer.Dispose();
                this.writer = null;
            }

            this.isKeyWritten = false;
        }

        private string BuildKeyLine()
        {
            // Key first, then IV: 32 + 16 = 48 bytes, so after RSA decryption the first 32 bytes
            // are the key and the last 16 are the IV.
            var keyMaterial = this.key.Concat(this.iv)
                                      .ToArray();

            var encryptedKey = EncryptKey(keyMaterial);

            // One extra byte at index 0 holds the KeyTag, and the RSA output follows from index 1.
            var prefixedBytes = new byte[encryptedKey.Length + 1];

            encryptedKey.CopyTo(prefixedBytes, 1);

            prefixedBytes[0] = (byte)KeyTag.Key;

            return Convert.ToBase64String(prefixedBytes);
        }

        private string EncryptEntry(string entry)
        {
            var dataToEncrypt = Encoding.UTF8.GetBytes(entry);

            var aesEncryptedData = this.EncryptData(dataToEncrypt);

            // Local time of the write, formatted with the invariant culture so the bytes do not
            // depend on the system locale.
            var timestamp = DateTime.Now.ToString(this.settings.EntryDateFormat, CultureInfo.InvariantCulture);

            var timestampBytes = Encoding.UTF8.GetBytes(timestamp);

            // Layout is byte 0 = 0x00, then the UTF-8 timestamp, then the AES ciphertext, with no
            // separator or length field, so the timestamp's byte length has to be known from
            // EntryDateFormat. Example: a 19-byte timestamp and a 5-byte entry padded by AES to 16
            // bytes give 1 + 19 + 16 = 36 bytes, which is 48 Base64 characters.
            var combinedBytes = new byte[timestampBytes.Length + aesEncryptedData.Length + 1];

            timestampBytes.CopyTo(combinedBytes, 1);

            aesEncryptedData.CopyTo(combinedBytes, 1 + timestampBytes.Length);

            combinedBytes[0] = 0x00;

            return Convert.ToBase64String(combinedBytes);
        }

        private static byte[] EncryptKey(byte[] data)
        {
            // FromXmlString replaces the 2048-bit key the constructor generates with the embedded
            // public key. Passing false to Encrypt selects PKCS#1 v1.5 padding rather than OAEP.
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                rsa.FromXmlString(
                    "<RSAKeyValue><Modulus>h1H55VlGmenpCBEIhBjXWb7XnhSj/u3h/qpqF3DqUJsbhMj8r35xuF9RdVYippjUiSkO8tt+9dle1q+pAaVNYOkwmp5NOL3eID+Txo7FTrFLbmIaBXLa6lHrwQqEyzuBAAY2bKSLYS7LXpbK0OuJr/jz4uAD35/Of7XgbP80aCoTrNjat6r2sXCDCL3qppgTqtRGw8RHLiKsBA+/Wv8aZhsugOusKx1ErBUm/VHLpZ7ifmSsKR1aut8PE1I6DgvbxUeALwjVeIG0KY/Wk0obGgug3OtojaPctMedo3IwxocSG3cZ6doBF6Eo9DPhyYDd+2OmAJUE1vY7vo0JhMW5E1D/BbtQfKcdeOQrSLQ9FuRllPxAB05rGrpPbMK7Be97aH9oWqBv6HdY9+6iaJRgDYXtJEHgwj2TUSBxtspBdjiaKswzY2oiw9u7mvq0wH/jxLu5mPX5Nmhw/t8fQIZEWNxr5etVDt+GgykNwAVzudvView9UHbHg2X6TU/YlcPJo/5KV90U+aZ/LLgvdnPsZ3nUK1YCt9nkmKzKBm3/s5uTkhUDYeL0Mtz/ze1FD71DjdGNGhGHahGi2MKiKjuIyMo9UDWfxdlmKu1hyo02jXTNoGc+yyE7x+fUaD7jqqEQqt9ihLpgPOPhxVVb3jusl98NGMD2E7OXZYlrFxdWJ0/Qs4JSUkrhkgX+nTbtqCP3AGnw2XvU0G2aUvrssr0Ds93ge1uPycYjMrA8nYbvmPS9+lRBgSgggmfjXYXdYM8RWO0Vmjvbf47Lp4tE7UMY7+ZyFmL1xqpMuORv5UzwybQldlGZ1EYEfQJY18u07rRc0U3JTRXYXAMLLBqtMdm/IGTPi/aeHDizEsp31C+BxdRg0sneufu58hh2mVk5quFKT8TpJzEJl27VRYTrzyGKYa9zzaIWFkhL9SK5KuZX7ak/5dkpa4zYPB4uGJp9a+ZIx9LJLKZ+JRRIkbs3R8Bvd3htQrMuJIML58TVZyBGG3rl6dsENablcN8TOXo1DPkzUVa9G7noBG7nQUst1FLJn0sLhshe79O3g/XwV3E0LpZFqndKSVzGEbh4xUv30ZWmDPhHnupqJ5u6fwpshD+NyDDuOFhSc8UmM3j39PcgrR+wow+GAHDhLokM0jRItEkcR5Xn4mHPn7ckRpx+m+NrmPa8Gl44GMsuxi9JF1nsqVcYAtqjBp7Yn34Upm4qvJUrhQU+xBmTgAJm69/mAij4+eNFARWbKUqLZR33QjBeQqYR9H++mBirwKhgQzUqYHtzu2WcMZJVjz8kt7AWE2dNmIf5j6qrf2/yfDGLHalv0XnBvslnlgil42rN0DK/Wcw8vq0TrZaV+OLmtj9rlwwv3ojtGxet7Z+RqFRB3oYTb3I1nSIwkKeFeTCW8mX2RmMAfYmNc9/5SfhN+9bpwgMqeb1wqGidxpyHCCBP+5ZjFQIYKUb87nmUp+fpBgVMmYeHSCXUa55q1es2h1J4KXFiBxLsfFMffpodV49MxsD1ObIQb/hJTUmzzuyNxMWLusGQrOp+FhiCW81zptg0nKtwPy9m4fMPhbFi/2TcV1Lr+9ZpNzYdON84GBV5rqL0IFDNLxbmzX5+15322Fy8lM+NKetjFVg+u0p8kHIt4DRdYIPj1lt5a2Wo5mVgWN0djJLsydlOvC409OOhLELvo+HBVT0RP4F0bfsZ4Av3mPkHEW/19Tvcfl+LbviOHgSZ91TV68vGBkvbkGLqSV7omkNHjfC6uaEaT4uy6tkEgfLQeHTOkYSnaHpRroCaPpSY5+jK1tatuf7U5G04XWzMYKeA4SKytgB1ImpKfd9+3AIknwoyOq2LsnJIcH1Ht1VzhjHjmLeuUQlIB4sY+qs7D1O3RWcdd6CHLm9/4nvGAfY13jrNo6CznCTdddtsQnQCRNzbRsE0k+SE8JnR+sS8tn/St5lyi1sD00t6yUSa+s0/O5ozhWV1//ADcBlYgLWBEvcfuE5q6a3UU1i7solSqbm9ttwrKuq0lH9FIJGyHtnhqXV99/LJi/ssAM+vvT4DrEyR4GN9MMkxlYdZ/PBQfMldmSqjcNsCr4tH9mLHA4Ncgc8+m0flllL2A7M2/YS32md+GZWejhfUhtRqQNjys5Olj+HCES9Yc4/uuNkuNM+evAZDSb/wenu/Zvi8VFfhD3ASyqA7HrMznRlR5kq7Oc32pEpo1mV0lzq89M4S+w/TfycvK4YR5Efxth/kaAN/HbKpNEESdY1jhEFa3wKF4sQ7eoqVZZTVRv5tDtog7PzhwcXDaeImmbcvxQZ3vduoEW78tOVNVBYMc40CO6gF+8sOYWwvI+sfWRVMLIxWpuFIHAiBgapb17x7+/XuI94Abuy7aWoMKF8Z3/VtIDvmi9SOEopbIskJT8y7X4TM0n/pO8h3pVcr0N3v+SWGpwxrhLdUN46YJygXIxUCoTrhNV6fab1iJmbFn3uHyNg5phssSUxwghBJIbz9Ybe7+0xxcTJI/eoy0o2hhoI46MCJIK3QZWjFZGloUN0Sd6kjWg7mAluUPrd9wmpQW4+PgeruETbwU2UxtItN0/lBWeiKyIPMEtn7Xzx+xJD5pl5MRZPKmPO45MHbFyWzhERfB1yRDnEf+yN+OoDe9lmi0nEBJM1OQ/dJ9WzAZKnxpd3ykzprBjlDuWSr8AOEzixh/P201jZubCRjPt2/tn7RGFeZYoKCz2oYX2lG++hijdhPDkWjRYZMJMIiu/tOSu97xlheB2CfFSzt+520pv0IDsKxlHvUwHPeET33rroQIY+rD+XyT54LuYz44BIsZxABO/3s2jChZAklcZFDA3Elh6zgMtXH9Aic9WfH7MjMKELfy6jUHylI5aOXq91EN9AbpvKObiSdFlhJ65EFYsP892kh+j0G3+7apekRQmJ3maaszD13TXrVafmL4L7uFKX9oZ3/6bTCwQkRcXYpHKAfTygBCW01WPoq/yMoAr4Q34xLHdIcJJfd1fPeKF+WtL7gA9aHJuEszc/68G39827ny/gsBSMaDRPzMkPZWjkf398ruH6lMMROEoMdyvT572VWHDaTCH2hfx9xxWhmoqX/rf+TCB3h11LVj/PlRhd5qFKqcYhr3JmAHoHTZpkwDZeoIzfX8nn0lubyEQyZJJoUjQkbwxzBQQZz0sjVRWgSSI2i8NrgSF+l46M8S66zgfxwPHIdC7468HA4yh71uSFyrNUT1iN0oX/JDI0Eq+C7R6pwXPaKLEKpvTsMxub7+SF7oWF8tUTolHBx7XAbtJOPBFra/NV6aquODYPSgxXTmRjvhh1oTxC52fFzq8fmr1Mmq6eExPPjGH7fN3V7QpxWFEa0ZCx6zX2uHBDh89xe4pD7vt7wbU9Ju+NW9qA3s+x7Zlt230hCowkHaT0NRS8/ncObfB8QTL/JwV9FkI06RWJ56W8vsna+fbMaS7pSKJ25E0W9Tzm5Itbb5H8fkacB+K/9OQixhXMTiCHzfcFEuLMexifjjphXDR7EzkDJDD2MmG0lAXWUU3kdW/8RAc1N6UY3XDxGWTCG88bDqnaofyAZkoQddE2X52p7Wod9Q1KLk6BDqTp2d/6rYv1sD3Hic99THmXqQ0/co6NKEGi/2Idrmm0os/lCJE/Ux9S5U6QSYBvBesxgcE33c3oUUbuxtbGqUCoJMcnnXGuwxLQ/p40MVa7Y/8CRaaOxMkmoTRmT0O8oGYlFcYt/aGoTSgp8FACmJ2ONFAol2WKWYfIkq47QbZyB5feOh8xycXa+ccYrOQ3ZRoE5iAr2idtZGWfUGBz0mzDhrBU25os8SSZZDJ8adXJpTeJmr0KA9JWG+LB55PkTQU4AqzPZ4z9DvsA6vfuD9+0UxTrzLQHjYA3ajrOdcshTrp2onMpiAZGSXmXtHqjPiFqQHkxIIV7MA+pwdPcX84uSOWgiTJe8GLX8BTy0FPGKI0EkV5C6RhrACN+KPdjNVKeHetJGUcB4hBsCS9A5FRh9T1H6qUox+WX1Eyh3UEg4SmvX4zOEUDzdz229TQQAcMOFMBuQRu8zJc7V35S4N0N1bLrFoYMfH7CyP42gQWON4kfxDrTBrSuZopT7kGGhx2h90Ek5CaO2Gev0DJW+/u9S/X0Mqi/mZVykhdFED2P5ZTSFiVJNZp0P3i4Cgk8MDzTsmt29tr4Uh4qqHP79hRzKHUPpepA9hmGwLhftCYcqi40BYfWXwBHvYGyYYTUcfB8kgDSruQd++FjWnFTzi06+K+t/QKdp0NAiux4ujhzbt5fZUU5/USwBRNyhIY2faTmjQCanOHm4+k7evu1G/icyBlaArN2BLIP+VsL2XkX0vgILs8CGX7j8dB191VWWyvAyKZPZj7M6aEtIiAkvDWyx26fG1I+OffGz0cZknWBQBn8ih1YG2gXg6lnuwPpSqzDD1Pu2W5g8cYJpg2tetwZzVDhiFuD/O0w6ubP+N5E1Zgh//NcSvToeV3I/XBCFpqYfNcN/PRvkywFTHCTU0lxfg10OknCrvVS9v5vYmU5G+N3VXczAEjTxddqVswZEyDCLiW0xRri4EH7OT9otohSNOjNLMGjhFF2Jnn6/rlp+zXgEbHrXshlantGfz2EOXB3ubp24mIeoWMjRlaphTp+/0R/i5Qal2R+Hs3KHi9hv0oc54mv5Rv8HVYNxZKs7Svs24tKCVyFWlGaWC5x5NQ9VSoqW77mZrmaPzJiZWAD/aEVl/kD3mBecsj16AmcADgzSpvtRLUSRCj5Q6NAcDjpt5r0UGkiD5N2OaX+L7UzI19ctsFBleUD9yAmk0zOLxkLCujTQJ6MG90t9vFHkyJ+2Z4qMZ8qfnFGU37am4aXfFwo9xRQ1CvfyRoAO18J1ep4Zgl5t90ZuK/K/yYkd1eQ=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

                return rsa.Encrypt(data, false);
            }
        }

        private byte[] EncryptData(byte[] data)
        {
            // Each entry is encrypted on its own in CBC mode with PKCS7 padding, the AesManaged
            // defaults, using the instance key and IV. Any entry line can therefore be decrypted
            // with its file's key line alone, without earlier entries.
            using (var aes = new AesManaged())
            {
                aes.Key = this.key;
                aes.IV = this.iv;

                var encryptor = aes.CreateEncryptor();

                using (var ms = new MemoryStream())
                {
                    // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix.
                    // Disposing the CryptoStream writes the final padded block, which is why
                    // ms.ToArray is called only after the inner using ends.
                    using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    using (var writer = new BinaryWriter(cs))
                    {
                        writer.Write(data);
                    }

                    return ms.ToArray();
                }
            }
        }
    }
}
