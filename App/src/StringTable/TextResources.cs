/*
 * Fetch two fixed strings from the shared resource string table by numeric id.
 */
namespace StringTable;

internal class TextResources {
    public static string GetDefaultTitle() {
        return StringResources.ResourceStrings.GetString(22576);
    }
    public static string GetClassName() {
        return StringResources.ResourceStrings.GetString(22630);
    }
}
