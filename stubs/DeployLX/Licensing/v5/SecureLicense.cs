// Stand-in for the licence type of the DeployLX licensing library; the stand-in manager never issues one.
namespace DeployLX.Licensing.v5
{
    public class SecureLicense
    {
    }
}
