/*
 * Checks the IDecryptor that the composition root registers. Payload encrypts text with AES and
 * returns the ciphertext as Base64 bytes. The tests show the shape Decrypt expects in the
 * plaintext: a 32-character prefix, returned as its UTF-8 bytes, followed by Base64 data that is
 * decoded and appended. Anything that does not fit this shape makes Decrypt return null.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using App;
using Decryption;
using Xunit;

public class SecureDecryptorTests
{
    private readonly IDecryptor decryptor = Program.Compose(Path.GetTempPath()).GetInstance<IDecryptor>();

    /// <summary>
    /// Base64 of the text encrypted with the key and IV that SecureDecryptor holds.
    /// </summary>
    private static byte[] Payload(string text)
    {
        // AesManaged defaults to CBC mode with PKCS7 padding; a 32-byte key gives AES-256 and the
        // IV is 16 bytes.
        using (var aes = new AesManaged { Key = Encoding.UTF8.GetBytes("YOUR_32_BYTE_AES_KEY_PLACEHOLDER"), IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16") })
        {
            var plain = Encoding.UTF8.GetBytes(text);
            var cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            return Encoding.UTF8.GetBytes(Convert.ToBase64String(cipher));
        }
    }

    [Fact]
    public void PayloadGivesItsIvFollowedByTheDecodedData()
    {
        var iv = new string('a', 32);
        var data = new byte[] { 1, 2, 3, 250 };

        // The trailing CR LF is dropped before the data is decoded.
        var result = decryptor.Decrypt(Payload(iv + Convert.ToBase64String(data) + "\r\n"));

        Assert.Equal(Encoding.UTF8.GetBytes(iv).Concat(data), result);
        // The transform is reused, so a second payload decrypts as well.
        Assert.Equal(Encoding.UTF8.GetBytes(iv).Concat(data), decryptor.Decrypt(Payload(iv + Convert.ToBase64String(data))));
    }

    [Fact]
    public void DataWithIncompleteBase64IsCutToWholeQuads()
    {
        var iv = new string('b', 32);

        // "AQID" is one whole quad that decodes to 1, 2, 3, while "BA" is half a quad and is
        // discarded.
        var result = decryptor.Decrypt(Payload(iv + "AQID" + "BA"));

        Assert.Equal(Encoding.UTF8.GetBytes(iv).Concat(new byte[] { 1, 2, 3 }), result);
    }

    [Theory]
    [InlineData("too short")]
    [InlineData("0123456789abcdef0123456789abcdefAQ\tID")]
    [InlineData("0123456789abcdef0123456789abcdef")]
    [InlineData("0123456789abcdef0123456789abcdef!!!!")]
    public void ShortTabbedEmptyOrBrokenTextGivesNull(string text)
    {
        // The four cases are: nine characters, shorter than the 32-character prefix; a tab inside
        // the data; exactly 32 characters, so the data is empty; and '!' characters, which are not
        // Base64.
        Assert.Null(decryptor.Decrypt(Payload(text)));
    }

    [Fact]
    public void InputThatIsNotAnEncryptedPayloadGivesNull()
    {
        // Neither input decodes as Base64 ciphertext, so null is returned.
        Assert.Null(decryptor.Decrypt(Encoding.UTF8.GetBytes("not base64 at all")));
        Assert.Null(decryptor.Decrypt(new byte[0]));
    }
}
