using System;
using System.IO;
using App;
using DocumentCaching;
using HandHistories.Converters;
using HandHistoryText;
using TableStorage;
using XmlDocumentModels;
using Xunit;

/// <summary>
/// The storing halves of the two imports, which run on their own here since the overlay half
/// needs WPF and user32.
/// </summary>
public class StoringTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own fresh folder for the
    /// composed services.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly ServiceContainer services;

    public StoringTests()
    {
        services = Program.Compose(folder);
    }

    [Fact]
    public void TableServiceStoresEachHandsTextForItsTable()
    {
        var tables = services.GetInstance<TableService>();
        var text = new HandHistoryFormatter().FormatHand(Hands.Cash());

        tables.SaveDocument(new XmlDocumentSource { Key = "Alpha", Group = "1001", Title = text });
        tables.SaveDocument(new XmlDocumentSource { Key = "Alpha", Group = "1002", Title = "second" });
        tables.SaveDocument(new XmlDocumentSource { Key = "Beta", Group = "1003", Title = "third" });

        // Each SaveDocument adds its Title and a newline to Tables/<Key>.txt, in the order of the
        // calls. Group does not appear in the file, and each Key gets its own file.
        Assert.Equal(text + Environment.NewLine + "second" + Environment.NewLine, File.ReadAllText(Path.Combine(folder, "Tables", "Alpha.txt")));
        Assert.Equal("third" + Environment.NewLine, File.ReadAllText(Path.Combine(folder, "Tables", "Beta.txt")));
    }

    [Fact]
    public void FirstSaveWritesTheConvertedDocumentToTheFileTheCodeNames()
    {
        // This path is relative, so it resolves against the working directory and not against the
        // composed folder. For that reason it is cleared before the save and deleted afterwards in
        // finally.
        const string directory = "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$elz5$Ag==#";
        var path = Path.Combine(directory, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$S1IOngNmX+sSGFUd6ASYprw==#");
        if (Directory.Exists(directory))
        {
            Directory.Delete(directory, true);
        }

        var document = new IpokerConverter().Convert(Hands.Cash()).ToHandHistoryXmlDocument();
        try
        {
            services.GetInstance<DocumentCacheBase>().SaveDocument(new XmlDocumentSource { Key = "Alpha", Group = "1001", Document = document });

            // The file holds exactly the InnerXml of the converted document.
            Assert.Equal(document.InnerXml, File.ReadAllText(path));
        }
        finally
        {
            Directory.Delete(directory, true);
        }
    }
}
