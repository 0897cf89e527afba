using System.IO;
using Platforms;
using NativeLibraryExtraction;
using Xunit;

/// <summary>
/// Runs extraction against the real temp folder through a single extractor per test instance, which
/// keeps each library's IsExtracted state.
/// </summary>
public class NativeLibraryExtractorTests
{
    private readonly NativeLibraryExtractor extractor = new NativeLibraryExtractor();

    [Fact]
    public void EmbeddedLibraryReplacesAStaleFileInTempAndIsDeletedAgain()
    {
        var expected = Path.Combine(Path.GetTempPath(), extractor.GetLibraryInfo(Platform.Tertiary).FileName);
        // A five-byte "stale" file is planted first, so the zero-length result below shows that
        // extraction overwrote it.
        File.WriteAllText(expected, "stale");

        var path = extractor.GetLibraryPath(Platform.Tertiary);

        Assert.Equal(expected, path);
        // The library embedded for Tertiary is empty, so a correct copy has length 0.
        Assert.Equal(0, new FileInfo(path).Length);
        Assert.True(extractor.GetLibraryInfo(Platform.Tertiary).IsExtracted);

        extractor.DeleteExtractedLibraries();

        Assert.False(File.Exists(path));
        Assert.False(extractor.GetLibraryInfo(Platform.Tertiary).IsExtracted);
    }

    [Fact]
    public void PlatformWhoseHiddenFileNameCannotBeWrittenStillGetsItsPath()
    {
        // The hidden name holds a '/', so the copy fails and is logged.
        var info = extractor.GetLibraryInfo(Platform.Secondary);

        var path = extractor.GetLibraryPath(Platform.Secondary);

        // The path is still returned when the copy fails, but no file exists at it and the library
        // is not marked as extracted.
        Assert.Equal(Path.Combine(Path.GetTempPath(), info.FileName), path);
        Assert.False(File.Exists(path));
        Assert.False(info.IsExtracted);
    }
}
