/*
 * Writes entries through LogProvider.Log into an EncryptedLogWriter, started either by
 * Program.StartLog or by a manual Initialize, and then reads the file back. Each file line is
 * Base64: a key line tagged 1, then one line per entry tagged 0, holding the plain timestamp
 * followed by the AES-encrypted text. Dispose clears the shared LogProvider.Writer so that no test
 * logs into another test's writer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using App;
using LogSettings;
using LogEncryption;
using QuateLin.Common.Log;
using Xunit;

public class EncryptedLogTests : IDisposable
{
    /// <summary>
    /// Its 23 characters fix where the ciphertext starts: byte 1 + 23 = 24. ReadEntry therefore
    /// reads an entry correctly only if the writer used this same format.
    /// </summary>
    private const string EntryDateFormat = "yyyy-MM-dd HH:mm:ss.fff";

    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        LogProvider.Writer = null;
    }

    private static byte[] Field(EncryptedLogWriter log, string name)
    {
        // GetField returns null for a renamed field, which then fails here with a
        // NullReferenceException.
        return (byte[])typeof(EncryptedLogWriter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
    }

    /// <summary>
    /// An entry line: 0x00, the timestamp, then the entry encrypted with the writer's AES key.
    /// </summary>
    private static string ReadEntry(EncryptedLogWriter log, string line)
    {
        var bytes = Convert.FromBase64String(line);
        Assert.Equal(0, bytes[0]);
        // ParseExact throws unless a timestamp in exactly this format is present, so the call
        // serves as an assertion.
        DateTime.ParseExact(Encoding.UTF8.GetString(bytes, 1, EntryDateFormat.Length), EntryDateFormat, CultureInfo.InvariantCulture);
        using (var aes = new AesManaged { Key = Field(log, "key"), IV = Field(log, "iv") })
        {
            var offset = 1 + EntryDateFormat.Length;
            // Uses AesManaged's defaults, CBC with PKCS7 padding, over every byte after the
            // timestamp.
            var plain = aes.CreateDecryptor().TransformFinalBlock(bytes, offset, bytes.Length - offset);
            return Encoding.UTF8.GetString(plain);
        }
    }

    [Fact]
    public void TheStartsLogWritesAKeyLineThenOneEncryptedEntryALine()
    {
        var log = Program.StartLog(folder);
        LogProvider.Log.Info(this, "first");
        LogProvider.Log.Error(this, "second", new InvalidOperationException("boom"));
        log.Close();

        var lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(folder, "log-*.txt")));

        Assert.Equal(3, lines.Length);
        var keyLine = Convert.FromBase64String(lines[0]);
        Assert.Equal(1, keyLine[0]);
        // The tag, then the AES key and IV wrapped with the 3662-byte RSA modulus.
        Assert.Equal(3663, keyLine.Length);
        Assert.Equal("INFO [EncryptedLogTests] first", ReadEntry(log, lines[1]));
        var second = ReadEntry(log, lines[2]);
        // The error entry holds line breaks yet stays one file line, because it is encrypted and
        // Base64-encoded. StartsWith leaves the rest of the exception text unchecked.
        Assert.StartsWith("ERROR [EncryptedLogTests] second" + Environment.NewLine + "System.InvalidOperationException: boom", second);
    }

    [Fact]
    public void NothingIsWrittenBeforeInitialize()
    {
        var log = new EncryptedLogWriter();
        LogProvider.Writer = log;
        LogProvider.Log.Info(this, "before");
        log.Initialize(new EncryptedLogSettings { LogDirectory = folder, FileNameFormat = "log-{0}.txt", FileDateFormat = "yyyy", EntryDateFormat = EntryDateFormat });
        LogProvider.Log.Info(this, "after");
        log.Close();

        var lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(folder)));

        // The entry logged before Initialize is not written, so the file holds only the key line
        // and the later entry.
        Assert.Equal(2, lines.Length);
        Assert.Equal("INFO [EncryptedLogTests] after", ReadEntry(log, lines[1]));
    }

    [Fact]
    public void AnErrorLoggedWhileTheWriterWritesIsDroppedNotRecursed()
    {
        var log = new EncryptedLogWriter();
        log.Initialize(new EncryptedLogSettings { LogDirectory = folder, FileNameFormat = "missing/log-{0}.txt", FileDateFormat = "yyyy", EntryDateFormat = EntryDateFormat });
        LogProvider.Writer = log;

        // The missing subfolder makes the file write fail. The call must still return, with the
        // failure dropped rather than logged again through the same writer, and nothing may be
        // created in the folder.
        LogProvider.Log.Info(this, "entry");

        Assert.Empty(Directory.GetFileSystemEntries(folder));
    }

    [Fact]
    public void TheStartKeepsTheFiveNewestLogFiles()
    {
        Directory.CreateDirectory(folder);
        var names = Enumerable.Range(1, 7).Select(day => $"log-2026-01-0{day}.txt").ToArray();
        foreach (var name in names)
        {
            File.WriteAllText(Path.Combine(folder, name), string.Empty);
        }

        // The name other.txt does not match the log file name, so StartLog leaves it alone.
        File.WriteAllText(Path.Combine(folder, "other.txt"), string.Empty);

        Program.StartLog(folder);

        // GetFiles gives no set order, hence the sort. Of the seven log files, only the five that
        // sort last remain.
        Assert.Equal(names.Skip(2).Concat(new[] { "other.txt" }), Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
    }
}
