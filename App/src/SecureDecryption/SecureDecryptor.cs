/*
 * Turns a Base64 text payload into IV and cipher bytes. The outer text is AES-decrypted with a
 * fixed key and IV; the first 32 characters of the result become the IV bytes, and the rest is
 * Base64-decoded as the data. Decrypt returns the two joined and returns null for empty input and
 * for every failure, logging most of them. One decryptor transform is created in the constructor
 * and reused by each call until Dispose releases it.
 */
namespace SecureDecryption
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using Decryption;
    using QuateLin.Common.Extensions;
    using QuateLin.Common.Log;
    using StringResources;

    internal sealed class SecureDecryptor : IDecryptor, IDisposable
    {
        private readonly AesManaged aes;
        private readonly ICryptoTransform decryptor;

        public SecureDecryptor()
        {
            // Key and IV are the UTF-8 bytes of fixed strings; the setters throw in the
            // constructor unless these are a valid AES key size and 16 bytes.
            this.aes = new AesManaged
                                   {
                                       Key = Encoding.UTF8.GetBytes("YOUR_32_BYTE_AES_KEY_PLACEHOLDER"),
                                       IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16")
                                   };

            this.decryptor = this.aes.CreateDecryptor();
        }

        public byte[] Decrypt(byte[] encryptedData)
        {
            if (encryptedData == null || encryptedData.Length == 0)
            {
                return null;
            }

            try
            {
                // The bytes are read as UTF-8 text and trimmed, so surrounding whitespace or a
                // trailing newline does not break Base64 decoding.
                var base64Text = Encoding.UTF8.GetString(encryptedData)
                                                 .Trim();

                // When DecryptToString fails, it logs and returns null. Reading Length below then
                // throws, and the outer catch logs again and returns null.
                var decryptedString = this.DecryptToString(base64Text);

                if (decryptedString.Length < 32)
                {
                    LogProvider.Log.Error(
                        this, string.Format(ResourceStrings.GetString(36272), decryptedString.Length));

                    return null;
                }

                // Characters 0 to 31 become the IV as UTF-8 bytes, which is 32 bytes when those
                // characters are ASCII.
                var iv = Encoding.UTF8.GetBytes(decryptedString.Substring(0, 32));
                var base64Data = decryptedString.Substring(32).Trim();

                // Trim runs before this check, so only tabs inside the Base64 text lead to null,
                // and this case is not logged.
                if (base64Data.ContainsIgnoreCase("\t"))
                {
                    return null;
                }

                // Characters beyond the last complete group of four are dropped: a 10-character
                // remainder gives 10 % 4 = 2, leaving 8 characters to decode.
                var encodedPadding = base64Data.Length % 4;

                if (encodedPadding != 0)
                {
                    base64Data = base64Data.Substring(0,
                                                      base64Data.Length - encodedPadding);
                }

                if (string.IsNullOrEmpty(base64Data))
                {
                    return null;
                }

                try
                {
                    var actualEncryptedData = Convert.FromBase64String(base64Data);

                    return iv.Concat(actualEncryptedData)
                             .ToArray();
                }
                catch (FormatException ex)
                {
                    // Only up to the last four characters of the Base64 text go into the log.
                    var endChars =
                        base64Data.Length > 4
                            ? base64Data.Substring(base64Data.Length - 4)
                            : base64Data;

                    LogProvider.Log.Error(this, ResourceStrings.GetString(36366) + endChars, ex);

                    return null;
                }
            }
            catch (Exception ex)
            {
                LogProvider.Log.Error(this, ResourceStrings.GetString(36416), ex);

                return null;
            }
        }

        private string DecryptToString(string base64Encoded)
        {
            try
            {
                var encryptedBytes = Convert.FromBase64String(base64Encoded);

                using (var ms = new System.IO.MemoryStream(encryptedBytes))
                {
                    using (var cs = new CryptoStream(ms, this.decryptor, CryptoStreamMode.Read))
                    using (var reader = new System.IO.StreamReader(cs, Encoding.UTF8))
                    {
                        // Carriage returns are removed throughout, so Windows line breaks do not
                        // count toward the 32-character IV split or end up in the Base64 data.
                        return reader.ReadToEnd()
                                     .Replace("\r", string.Empty);
                    }
                }
            }
            catch (Exception)
            {
                LogProvider.Log.Error(this, ResourceStrings.GetString(36472));

                return null;
            }
        }

        public void Dispose()
        {
            // The transform is released before the AesManaged that created it.
            this.decryptor?.Dispose();
            this.aes?.Dispose();
        }
    }
}
