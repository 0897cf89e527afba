namespace Platforms
{
    /// <summary>
    /// One embedded native library each.
    /// </summary>
    internal enum Platform
    {
        Primary,
        Secondary,
        Tertiary
    }
}
