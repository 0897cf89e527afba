namespace gwe0kkd8gEDDe9lpO97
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
