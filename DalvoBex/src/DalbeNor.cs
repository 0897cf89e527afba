/*
 * Wraps DeployLX license validation and license cache reset in instance methods on a class whose
 * LicenseProvider attribute names SecureLicenseManager.
 */
using DeployLX.Licensing.v5;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersionAttribute("1.0.13.86")]
namespace DalvoBex
{
    [LicenseProvider(typeof(SecureLicenseManager))]
    public class DalbeNor
    {
        /// <summary>
        /// NoInlining keeps this method a separate stack frame, so the JIT does not merge it into
        /// its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetCacheForLicense(SecureLicense license)
        {
            // The call goes straight to the static manager, and the class keeps no state of its
            // own.
            SecureLicenseManager.ResetCacheForLicense(license);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecureLicense Validate(LicenseValidationRequestInfo requestInfo)
        {
            // Passing this type lets the manager read the LicenseProvider attribute declared on
            // DalbeNor.
            SecureLicense license = SecureLicenseManager.Validate(this, typeof(DalbeNor), requestInfo);
            return license;
        }
    }
}
