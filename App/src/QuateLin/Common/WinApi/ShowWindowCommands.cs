namespace QuateLin.Common.WinApi
{
    internal enum ShowWindowCommands
    {
        Show = 5
    }
}
