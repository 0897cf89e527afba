namespace QuateLin.Common.Exceptions
{
    using System;
    using QuateLin.Common.Resources;

    internal class RDCCInternalException : Exception
    {
        public RDCCInternalException(NonLocalizableString message)
            : base(message?.Value)
        {
        }

        public RDCCInternalException(NonLocalizableString message, Exception innerException)
            : base(message?.Value, innerException)
        {
        }
    }
}
