// Does the host's part for the two licence-checked components: creates each one, asks it to
// validate its licence and prints what came back.
namespace LicenceCheck
{
    using System;
    using System.ComponentModel;
    using DalvoBex;
    using DeployLX.Licensing.v5;
    using RDSRegistration;

    internal static class Program
    {
        private static void Main()
        {
            Check(nameof(RDSReg), () => new RDSReg().Validate(new LicenseValidationRequestInfo()));
            Check(nameof(DalbeNor), () => new DalbeNor().Validate(new LicenseValidationRequestInfo()));
        }

        private static void Check(string component, Func<SecureLicense> validate)
        {
            try
            {
                Console.WriteLine($"{component}: licensed ({validate()})");
            }
            catch (LicenseException ex)
            {
                Console.WriteLine($"{component}: refused: {ex.Message}");
            }
        }
    }
}
