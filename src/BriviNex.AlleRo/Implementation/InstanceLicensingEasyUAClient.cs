/*
 * Licensing client whose checks are tied to one EasyUAClientCore instance. A license check first
 * validates the license against the instance's licensing context. When that context includes the
 * COM client type, it also checks a COM interface option, which is computed once and cached.
 * Option checks go through EasyOpcCapabilities, and the client also provides license information
 * through ILicenseInfoProvider.
 */
namespace BriviNex.EasyOpc.UA.Implementation;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// An OPC UA Easy client that verifies the license using an instance license.
/// </summary>
internal class InstanceLicensingEasyUAClient : LicensingEasyUAClient, ILicenseInfoProvider
{
    [NotNull]
    private readonly Lazy<LicensingException> _lazyComInterfaceLicensingException;

    public InstanceLicensingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] EasyUAClientCore instance)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, "innerClient"))
    {
        Instance = instance;
        // Lazy runs the COM interface check at most once per client and freezes any exception
        // before caching it; a null result is cached too.
        _lazyComInterfaceLicensingException = new Lazy<LicensingException>(() => TryCheckComInterfaceLicense()?.Freeze());
    }

    /// <summary>
    /// Instance of the object for which the license checking is performed.
    /// </summary>
    [NotNull]
    public EasyUAClientCore Instance { get; }

    /// <summary>
    /// Provides dictionary of license data fields and their values.
    /// </summary>
    [System.ComponentModel.Description("Provides dictionary of license data fields and their values.")]
    [System.ComponentModel.Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public BaseLib.Collections.Specialized.StringObjectDictionary LicenseInfo => CommonLicensing.GetLicenseInfo(Instance.Context);

    protected override object GetService(Type serviceType, bool isRequired)
    {
        // Answers ILicenseInfoProvider with this instance; every other service type goes to the
        // base class.
        if (serviceType == typeof(ILicenseInfoProvider))
        {
            return this;
        }
        return base.GetService(serviceType, isRequired);
    }

    protected override LicensingException TryCheckLicense()
    {
        LicensingContext licensingContext = Instance.Context;
        // General validity is checked first, and its failure is returned before the COM check is
        // considered.
        LicensingException exception = CommonLicensing.TryCheckLicenseValidity(Instance, licensingContext);
        if (exception != null)
        {
            return exception;
        }
        // The cached COM interface result matters only when the context lists the COM client type;
        // otherwise the check succeeds with null.
        if (licensingContext.ContextTypes.Contains(typeof(ComTypes._EasyUAClient)))
        {
            LicensingException comInterfaceLicensingException = _lazyComInterfaceLicensingException.Value;
            if (comInterfaceLicensingException != null)
                return comInterfaceLicensingException;
        }
        return null;
    }

    protected override LicensingException TryCheckLicenseOption(string optionName)
    {
        // The instance, the option name, the message and the id are passed to the capability
        // validator, whose result is returned unchanged.
        return Easy.Internal.EasyOpcCapabilities.Current.TryValidateLicenseOption(
            typeof(EasyUAClientCore), Instance, optionName,
            $"License for option '{optionName}' of '{nameof(EasyUAClientCore)}' is not granted. Obtain and install proper license to resolve this error.",
            "{384B6F8F}");
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [CanBeNull]
    private LicensingException TryCheckComInterfaceLicense()
    {
        // Validates the "ComInterface" option against the instance's runtime type, which may
        // differ from EasyUAClientCore.
        return Easy.Internal.EasyOpcCapabilities.Current.TryValidateLicenseOption(
            Instance.GetType(), Instance, "ComInterface",
            "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
            "{29CB8C3F}");
    }
}
