// Stand-in for the licence manager of the commercial DeployLX licensing library, which is not served here.
// It stands for the licence server, so it always refuses: no key, setting or date lets a check pass.
namespace DeployLX.Licensing.v5
{
    using System;
    using System.ComponentModel;

    public class SecureLicenseManager : LicenseProvider
    {
        public static SecureLicense Validate(object instance, Type type, LicenseValidationRequestInfo requestInfo)
        {
            throw Refusal(type, instance);
        }

        /// <summary>
        /// Nothing is cached by the stand-in, since no licence is ever granted.
        /// </summary>
        public static void ResetCacheForLicense(SecureLicense license)
        {
        }

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
            {
                throw Refusal(type, instance);
            }

            return null;
        }

        private static LicenseException Refusal(Type type, object instance)
        {
            return new LicenseException(type, instance, "No valid licence was found for " + type + ".");
        }
    }
}
