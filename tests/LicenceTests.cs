/*
 * Checks that validating each of the two licensed components with an empty request ends in a
 * LicenseException that reaches the test. The exception must name the component's own type. The
 * assembly-wide attribute turns off parallel execution, so no two tests in this assembly run at
 * the same time.
 */
using System.ComponentModel;
using DalvoBex;
using DeployLX.Licensing.v5;
using RDSRegistration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LicenceTests
{
    [Fact]
    public void RdsRegistrationRefusalReachesTheCaller()
    {
        var component = new RDSReg();
        var ex = Assert.Throws<LicenseException>(() => component.Validate(new LicenseValidationRequestInfo()));
        Assert.Equal(typeof(RDSReg), ex.LicensedType);
    }

    [Fact]
    public void DalbeNorRefusalReachesTheCaller()
    {
        var component = new DalbeNor();
        var ex = Assert.Throws<LicenseException>(() => component.Validate(new LicenseValidationRequestInfo()));
        Assert.Equal(typeof(DalbeNor), ex.LicensedType);
    }
}
