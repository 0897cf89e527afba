namespace QuateLin.Common.Resources
{
    /// <summary>
    /// A text that is shown as it is, never looked up in the resources.
    /// </summary>
    internal sealed class NonLocalizableString
    {
        public NonLocalizableString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString()
        {
            return Value;
        }
    }
}
