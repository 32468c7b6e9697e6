using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc
{
    /// <summary>
    ///   Provides conversions of the <see cref="ServerDescriptor"/> type to another type.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class ServerDescriptorConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }


        /// <summary>
        ///   Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">Provides contextual information.</param>
        /// <param name="culture">An object specifying the culture to represent, or <see langword="null"/> to use current thread's technical culture.</param>
        /// <param name="value">The <see cref="String"/> to convert to an object.</param>
        /// <returns>
        ///   <para> In the current implementation: </para>
        ///   <para>
        ///     -- if <paramref name="value"/> is a string equal to "", returns a server descriptor containing the empty string.
        ///   </para>
        ///   <para>
        ///     -- otherwise the conversion is delegated to the base implementation and (presumably) the standard type
        ///     descriptor provider.
        ///   </para>
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // An empty string gives the default descriptor directly. Any other input, including
            // null, goes to the base converter.
            string str = value as string;
            if ((str != null) && (str == ""))
            {
                return new ServerDescriptor();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            ServerDescriptor serverDescriptor = value as ServerDescriptor;
            // Any non-null value that is not a ServerDescriptor is rejected before any conversion
            // is attempted. Null is allowed through.
            if ((value != null) && (serverDescriptor == null))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.ServerDescriptorConverter_ConvertTo_NotAServerDescriptor, value.GetType()), "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // For a null value this returns an empty string, not an InstanceDescriptor.
                if (value == null)
                    return string.Empty;
                // Designer code rebuilds the descriptor from UrlString alone, adding
                // NetworkSecurity only when it is set. State not captured by the URL string is
                // therefore not carried into the generated code. A null descriptor is emitted as a
                // parameterless construction.
                if (!serverDescriptor.IsNull)
                {
                    if (!((EndpointDescriptor)serverDescriptor).NetworkSecurity.IsNull)
                    {
                        ConstructorInfo constructorInfo2 = typeof(ServerDescriptor).GetConstructor(new Type[] { typeof(string), typeof(BriviNex.BaseLib.Security.NetworkSecurity) });
                        Debug.Assert(constructorInfo2 != null);
                        return new InstanceDescriptor(constructorInfo2, new object[] { serverDescriptor.UrlString, ((EndpointDescriptor)serverDescriptor).NetworkSecurity });
                    }
                    else
                    {
                        ConstructorInfo constructorInfo2 = typeof(ServerDescriptor).GetConstructor(new Type[] { typeof(string) });
                        Debug.Assert(constructorInfo2 != null);
                        return new InstanceDescriptor(constructorInfo2, new object[] { serverDescriptor.UrlString });
                    }
                }
                else
                {
                    ConstructorInfo constructorInfo = typeof(ServerDescriptor).GetConstructor(Type.EmptyTypes);
                    Debug.Assert(constructorInfo != null);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
