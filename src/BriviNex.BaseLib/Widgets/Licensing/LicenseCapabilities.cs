using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using License = System.ComponentModel.License;

namespace BriviNex.BaseLib.Widgets.Licensing
{

///
/// Structure of license capabilities.
///
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class LicenseCapabilities
{
///
/// Protected constructor.
///
/// 
/// The constructor is only to be used by the static factory properties.
/// 
protected LicenseCapabilities()
{
}

///
/// Constructor.
///
/// License provider.
public LicenseCapabilities([CanBeNull] LicenseProvider licenseProvider)
{
// A null provider is allowed and selects the LicenseManager path in GetParameterizedLicense.
_licenseProvider = licenseProvider;
}

///
/// Gets maximum value of an unsigned 32-bit integer limited by the current license.
///
/// Type of object being licensed,
/// Object for which is the capability requested.
/// Name of the license field.
/// Maximum value; uint.MaxValue if the license does not limit it.
public uint GetMaximumUInt32Value([NotNull] Type licensedType, [NotNull] object licensedInstance, [NotNull] string fieldName)
{
Always.RequiresNotNull(licensedType, nameof(licensedType));
Always.RequiresNotNull(licensedInstance, nameof(licensedInstance));
Always.RequiresNotNull(fieldName, nameof(fieldName));

Type zLicensedType = licensedType;
object zLicensedInstance = licensedInstance;
string zFieldName = fieldName;

// The license is looked up again on every call. Any caching happens only inside the license object
// that is returned.
ParameterizedLicense zLicense = GetParameterizedLicense(zLicensedType, zLicensedInstance);
return zLicense.GetMaximumUInt32Value(zFieldName);
}

///
/// Determines whether the specified license option is allowed by the current license.
///
/// Type of object being licensed,
/// Object for which is the capability requested.
/// Name of the option.
/// TRUE if allowed, FALSE otherwise.
public bool IsLicenseOptionAllowed([NotNull] Type licensedType, [NotNull] object licensedInstance, [NotNull] string optionName)
{
Always.RequiresNotNull(licensedType, nameof(licensedType));
Always.RequiresNotNull(licensedInstance, nameof(licensedInstance));
Always.RequiresNotNull(optionName, nameof(optionName));

Type zLicensedType = licensedType;
object zLicensedInstance = licensedInstance;
string zOptionName = optionName;

ParameterizedLicense zLicense = GetParameterizedLicense(zLicensedType, zLicensedInstance);
return zLicense.IsOptionAllowed(zOptionName);
}

///
/// Validates a parametrized capability that must be granted by a license.
///
/// Type of object being licensed,
/// Object for which is the capability requested.
/// Name of the option.
/// Error message to use in the exception.
/// Error identifier text to put in the .
/// null if capability is granted, .
[CanBeNull]
public LicensingException TryValidateLicenseOption([NotNull] Type licensedType, [NotNull] object licensedInstance, [NotNull] string optionName, [NotNull] string exceptionMessage, [NotNull] string errorId)
{
Always.RequiresNotNull(licensedType, nameof(licensedType));
Always.RequiresNotNull(licensedInstance, nameof(licensedInstance));
Always.RequiresNotNull(optionName, nameof(optionName));
Always.RequiresNotNull(exceptionMessage, nameof(exceptionMessage));
Always.RequiresNotNull(errorId, nameof(errorId));

// On refusal the exception is returned rather than thrown, so the caller can decide whether to
// throw it. The overload taking a message throws it directly.
if (!IsLicenseOptionAllowed(licensedType, licensedInstance, optionName))
{
LicensingException result = new LicensingException(licensedType, licensedInstance, exceptionMessage);
result.SetErrorId(errorId);
return result;
}
return null;
}

///
/// Validates a capability that must be granted by a license.
///
/// Type of object being licensed.
/// Object for which is the capability requested.
/// Name of the option.
/// Error identifier text to put in the .
public void ValidateLicenseOption<T>([NotNull] T licensedInstance, [NotNull] string optionName, [NotNull] string errorId)
{
Always.RequiresNotNull((object)licensedInstance, nameof(licensedInstance));
Always.RequiresNotNull(optionName, nameof(optionName));
Always.RequiresNotNull(errorId, nameof(errorId));

T zLicensedInstance = licensedInstance;
string zOptionName = optionName;
string zErrorId = errorId;

Type zType = typeof(T);
// The message names typeof(T) and not the runtime type of the instance. A derived instance passed
// as its base type is therefore reported, and licensed, under the base type.
string zErrorMessage = $"A license for option '{zOptionName}' of '{zType.Name}' is not granted. Obtain and install proper license to resolve this error.";
ValidateLicenseOption(zType, zLicensedInstance, zOptionName, zErrorMessage, zErrorId);
}

///
/// Validates a parametrized capability that must be granted by a license.
///
/// Type of object being licensed,
/// Object for which is the capability requested.
/// Name of the option.
/// Error message to use in the exception.
/// Error identifier text to put in the .
public void ValidateLicenseOption([NotNull] Type licensedType, [NotNull] object licensedInstance, [NotNull] string optionName, [NotNull] string exceptionMessage, [NotNull] string errorId)
{
Always.RequiresNotNull(licensedType, nameof(licensedType));
Always.RequiresNotNull(licensedInstance, nameof(licensedInstance));
Always.RequiresNotNull(optionName, nameof(optionName));
Always.RequiresNotNull(exceptionMessage, nameof(exceptionMessage));
Always.RequiresNotNull(errorId, nameof(errorId));

Type zLicensedType = licensedType;
object zLicensedInstance = licensedInstance;
string zOptionName = optionName;
string zExceptionMessage = exceptionMessage;
string zErrorId = errorId;

LicensingException zLicensingException = TryValidateLicenseOption(zLicensedType, zLicensedInstance, zOptionName, zExceptionMessage, zErrorId);
if (zLicensingException != null)
throw zLicensingException;
}

///
/// Gets parametrized license using this capability.
///
/// Type of object being licensed,
/// Object for which is the capability requested.
/// Resulting parameterized license.
[NotNull]
private ParameterizedLicense GetParameterizedLicense([NotNull] Type licensedType, [NotNull] object licensedInstance)
{
Type zLicensedType = licensedType;
object zLicensedInstance = licensedInstance;

License zLicense;
if (_licenseProvider != null)
{
// Get formal license, OOP way
LicenseContext zDesignTimeLicenseContext = new LicenseContext();
// A fresh LicenseContext is passed on each call, and false asks the provider to return null
// instead of throwing when no license is found. A null result then makes the cast below yield
// null, so the caller fails on use rather than here.
zLicense = _licenseProvider.GetLicense(zDesignTimeLicenseContext, zLicensedType, zLicensedInstance,
false);
}
else
{
// .NET fallback
zLicense = LicenseManager.Validate(zLicensedType, zLicensedInstance);
}
// Any license that is not a ParameterizedLicense makes this cast throw an InvalidCastException.
// Every caller in this class therefore depends on the installed provider issuing parameterized
// licenses.
return (ParameterizedLicense)zLicense;
}

///
/// License provider.
///
[CanBeNull]
private readonly LicenseProvider _licenseProvider;

}

}
