// Stand-in for the program's hidden string table. The table is not decoded: each id comes back as its digits.
namespace StringResources
{
    using System.Globalization;

    public static class ResourceStrings
    {
        public static string GetString(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
