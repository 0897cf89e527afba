/*
 * Sends license checks for RDSReg through DeployLX's SecureLicenseManager, with validation and
 * cache reset as instance methods.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DeployLX.Licensing.v5;

namespace RDSRegistration
{
	[LicenseProvider(typeof(SecureLicenseManager))]
	public class RDSReg
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetCacheForLicense(SecureLicense license)
		{
			SecureLicenseManager.ResetCacheForLicense(license);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SecureLicense Validate(LicenseValidationRequestInfo requestInfo)
		{
			// Passes this instance, the RDSReg type that carries the LicenseProvider attribute,
			// and the caller's request details.
			return SecureLicenseManager.Validate(this, typeof(RDSReg), requestInfo);
		}
	}
}
