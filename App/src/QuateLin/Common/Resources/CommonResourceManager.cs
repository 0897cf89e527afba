namespace QuateLin.Common.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Reads the texts of CommonResources.resx for the current UI culture.
    /// </summary>
    internal sealed class CommonResourceManager
    {
        private readonly ResourceManager resourceManager =
            new ResourceManager("QuateLin.Common.Resources.CommonResources", typeof(CommonResourceManager).Assembly);

        public static CommonResourceManager Instance { get; } = new CommonResourceManager();

        /// <summary>
        /// Null when the key has no text.
        /// </summary>
        public string GetResourceString(string key)
        {
            return resourceManager.GetString(key, CultureInfo.CurrentUICulture);
        }
    }
}
