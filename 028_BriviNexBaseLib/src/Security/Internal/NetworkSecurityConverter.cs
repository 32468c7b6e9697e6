/*
 * Lets designers and serializers turn a NetworkSecurity into an InstanceDescriptor, which names a
 * constructor and its arguments so the object can be recreated in code. It also turns an empty
 * string back into a new NetworkSecurity. ConvertTo picks the constructor from the object's state:
 * the parameterless one for a null security, user name and password with or without a domain for a
 * custom credential, and the bool one otherwise. Everything else falls through to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal
{
#region NetworkSecurityConverter Class

/// <summary>
/// Converts a <see cref="NetworkSecurity"/> to and from other data types,
/// and provides functionality for testing whether that conversion is possible.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral,"
 + " PublicKeyToken=6faddca41dacb409")]
class NetworkSecurityConverter : ExpandableObjectConverter
{

    /// <summary>
    /// Advertising InstanceDescriptor is what lets code serialization ask ConvertTo for a
    /// constructor call; other targets defer to the base.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(InstanceDescriptor))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }


    [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Only the empty string is handled here; any other string or value goes to the base
        // converter, which may reject it.
        string stringValue = value as string;
        if (stringValue != null && stringValue == "")
        {
            return new NetworkSecurity();
        }

        return base.ConvertFrom(context, culture, value);
    }

    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
    {
        // A non-null value of another type is refused up front with ArgumentException, while null
        // passes on to the branches below.
        NetworkSecurity networkSecurity = value as NetworkSecurity;
        if (value != null && networkSecurity == null)
        {
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                "The value passed to a type converter is not a NetworkSecurity, but a '{0}'.", value.GetType()),
                "value");
        }

        if (destinationType == typeof(InstanceDescriptor))
        {
            if (value == null)
            {
                // A null value becomes an empty string, which ConvertFrom maps back to a new
                // NetworkSecurity.
                return String.Empty;
            }

            // IsNull is tested before the credential flag, so a null security is rebuilt with the
            // parameterless constructor.
            if (networkSecurity.IsNull)
            {
                System.Reflection.ConstructorInfo constructorInfo = typeof(NetworkSecurity).GetConstructor(new Type[0]);
                return new InstanceDescriptor(constructorInfo, new object[0]);
            }

            if (networkSecurity.CustomNetworkCredential)
            {
                // The domain decides between the three-string and the two-string constructor. For
                // example, a user name and password with domain "" use the two-argument form.
                if (!String.IsNullOrEmpty(networkSecurity.NetworkCredential.Domain))
                {
                    System.Reflection.ConstructorInfo constructorInfoWithDomain = typeof(NetworkSecurity).GetConstructor(new Type[] {
                        typeof(string),
                        typeof(string),
                        typeof(string) });
                    return new InstanceDescriptor(constructorInfoWithDomain, new object[] {
                        networkSecurity.NetworkCredential.UserName,
                        networkSecurity.NetworkCredential.Password,
                        networkSecurity.NetworkCredential.Domain });
                }
                else
                {
                    System.Reflection.ConstructorInfo constructorInfoWithoutDomain = typeof(NetworkSecurity).GetConstructor(new Type[] {
                        typeof(string), typeof(string)
                    });
                    return new InstanceDescriptor(constructorInfoWithoutDomain, new object[] {
                        networkSecurity.NetworkCredential.UserName,
                        networkSecurity.NetworkCredential.Password });
                }
            }

            {
                // Reached only when CustomNetworkCredential is false, so the bool constructor
                // receives false here.
                System.Reflection.ConstructorInfo constructorInfo = typeof(NetworkSecurity).GetConstructor(new Type[] { typeof(bool) });
                return new InstanceDescriptor(constructorInfo, new object[] {
                    networkSecurity.CustomNetworkCredential });
            }
        }

        // Other destination types go to ExpandableObjectConverter.
        return base.ConvertTo(context, culture, value, destinationType);
    }


}

#endregion

}
