/*
 * Licensing client whose license check is whatever the supplied function returns, while every
 * license option is accepted.
 */
namespace BriviNex.EasyOpc.UA.Implementation;

using BriviNex.BaseLib.Licensing;
using BaseLib.Diagnostics;

/// <summary>
/// An OPC UA Easy client that verifies the license using a user defined function.
/// </summary>
internal class FunctionDefinedLicensingEasyUAClient : LicensingEasyUAClient
{
    [NotNull]
    private readonly Func<LicensingException> _checkLicenseFunction;

    public FunctionDefinedLicensingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] Func<LicensingException> checkLicenseFunction)
        : base(Check.PassThroughNonNull(innerClient, "innerClient"))
    {
        _checkLicenseFunction = checkLicenseFunction;
    }

    protected override LicensingException TryCheckLicense()
    {
        // The function is called on every check, and its result is returned unchanged.
        return _checkLicenseFunction();
    }

    protected override LicensingException TryCheckLicenseOption(string optionName)
    {
        // Every option name is accepted by returning no exception.
        return null;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
