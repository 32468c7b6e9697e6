/*
 * Converts NetworkSecurity values for designers and property grids. An empty string becomes a
 * default instance, and an instance becomes an InstanceDescriptor that names the constructor
 * overload and arguments needed to rebuild it. CanConvertTo advertises InstanceDescriptor as a
 * target, and ConvertTo chooses the overload from IsNull, CustomNetworkCredential and whether the
 * credential's domain is empty. Every other conversion is passed to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security
{
    /// <summary>
    /// Type converter for the <see cref="NetworkSecurity"/> type.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class NetworkSecurityConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Can convert to a source code
            if (destinationType == typeof(InstanceDescriptor))
            {
                // Declaring InstanceDescriptor lets code generation ask ConvertTo for a
                // constructor-call description of the object.
                return true;
            }

            // Other targets, string included, keep the base converter's answer.
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string input leaves stringValue null and falls through to the base converter.
            string stringValue = value as string;
            if (stringValue != null)
            {
                // Only the exact empty string is handled here. Whitespace or any other text is
                // passed to the base converter unchanged.
                if (stringValue == "")
                {
                    return new NetworkSecurity();
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture,
            [CanBeNull] object value,
            Type destinationType)
        {
            // A null value passes the type check below, while a non-null value of another type
            // throws ArgumentException before any conversion is tried.
            NetworkSecurity networkSecurity = value as NetworkSecurity;
            if (value != null)
            {
                if (networkSecurity == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                        "The value passed to a type converter is not a {0}, but a '{1}'.", nameof(NetworkSecurity),
                        value.GetType()), nameof(value));
                }
            }

            // Converting NetworkSecurity to InstanceDescriptor
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value yields an empty string instead of a descriptor.
                if (value == null)
                {
                    return string.Empty;
                }

                // An instance whose IsNull is true is described by the parameterless constructor
                // (the return below this block).
                if (!networkSecurity.IsNull)
                {
                    // Without custom credentials, the bool overload is used, and the argument it
                    // receives in this branch is always false.
                    if (networkSecurity.CustomNetworkCredential)
                    {
                        // A null or empty domain selects the two-argument overload. For example,
                        // user "u", password "p" and domain "corp" select the three-argument one,
                        // while the same values with domain "" drop the domain.
                        if (!string.IsNullOrEmpty(networkSecurity.NetworkCredential.Domain))
                        {
                            // NetworkSecurity (userName, password, domain)
                            return new InstanceDescriptor(
                                typeof(NetworkSecurity).GetConstructor(new Type[] {typeof(string), typeof(string), typeof(string)}),
                                new object[]
                                {
                                    networkSecurity.NetworkCredential.UserName, networkSecurity.NetworkCredential.Password,
                                    networkSecurity.NetworkCredential.Domain
                                });
                        }
                        // NetworkSecurity(string userName, string password)
                        return new InstanceDescriptor(
                            typeof(NetworkSecurity).GetConstructor(new Type[] {typeof(string), typeof(string)}),
                            new object[]
                            {networkSecurity.NetworkCredential.UserName, networkSecurity.NetworkCredential.Password});
                    }
                    // NetworkSecurity(bool customNetworkCredential)
                    return new InstanceDescriptor(typeof(NetworkSecurity).GetConstructor(new Type[] {typeof(bool)}),
                        new object[] {networkSecurity.CustomNetworkCredential});
                }
                // NetworkSecurity networkSecurity = new NetworkSecurity();
                return new InstanceDescriptor(typeof(NetworkSecurity).GetConstructor(Type.EmptyTypes), new object[0]);
            }

            // Targets other than InstanceDescriptor are passed to the base converter, after the
            // type check above has already run.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
