// Stand-in for the validation request options of the DeployLX licensing library.
namespace DeployLX.Licensing.v5
{
    public class LicenseValidationRequestInfo
    {
    }
}
