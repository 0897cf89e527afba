/*
 * Checks that TextResources returns the fixed texts for the overlay's window class name and its
 * default title.
 */
using StringTable;
using Xunit;

public class TextResourcesTests
{
    [Fact]
    public void OverlayTextsComeFromTheHiddenStringTableById()
    {
        Assert.Equal("22630", TextResources.GetClassName());
        Assert.Equal("22576", TextResources.GetDefaultTitle());
    }
}
