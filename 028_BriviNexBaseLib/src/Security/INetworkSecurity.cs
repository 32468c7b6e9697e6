using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security
{
    #region Type Converter

    /// <summary>
    /// Type converter for the <see cref="NetworkSecurity"/> object to support creation of
    /// <b>InstanceDescriptor</b> instances by design-time code serializers.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class NetworkSecurityConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Indicates whether this converter can convert an object to the given destination type using the context.
        /// </summary>
        /// <param name="context">
        /// A <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> that represents the type you want to convert to.
        /// </param>
        /// <returns>
        /// True if this converter can perform the conversion; otherwise, false.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Unlike the BindingBagConverter, a null destinationType is not rejected here; it
            // falls through to the base converter.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            // All destination types other than InstanceDescriptor are handled by the base
            // converter.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value to the type of this converter.
        /// </summary>
        /// <param name="context">The formatting context.</param>
        /// <param name="culture">The culture into which value is converted.</param>
        /// <param name="value">The value to convert.</param>
        /// <returns>An object that represents the converted value.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only the empty string is special; any other string or object goes to the base
            // converter.
            var strValue = value as string;
            // An empty string, which is what ConvertTo returns for a null value, is read back as a
            // new default NetworkSecurity instead of failing.
            if ((strValue != null) && (strValue == ""))
                return new NetworkSecurity();
            // For a non-empty string, the base ExpandableObjectConverter normally throws
            // NotSupportedException.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified destination type.
        /// </summary>
        /// <param name="context">
        /// A <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/> that specifies the culture to represent the number.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the value parameter to.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value.
        /// </returns>
        [SecuritySafeCritical] // for InstanceDescriptor
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
            Type destinationType)
        {
            // A null value is allowed here; only a non-NetworkSecurity value is rejected.
            var networkSecurity = value as NetworkSecurity;
            // The message text is built inline rather than taken from resources.
            if ((value != null) && (networkSecurity == null))
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "The value passed to a type converter is not a NetworkSecurity, but a '{0}'.", value.GetType()), "value");

            // The branches below choose the shortest constructor that can rebuild the object.
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value becomes an empty string, which ConvertFrom turns back into a
                // default instance.
                if (value == null)
                    return string.Empty;

                // An object considered null is rebuilt with the parameterless constructor, with an
                // empty argument array.
                if (networkSecurity.IsNull)
                {
                    ConstructorInfo constructorInfo = typeof(NetworkSecurity).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }

                // Custom credentials need a user name and password constructor; otherwise only the
                // flag is stored.
                if (networkSecurity.CustomNetworkCredential)
                {
                    // The domain is written only when it is non-empty, so a null or empty domain
                    // selects the two-argument constructor.
                    if (!string.IsNullOrEmpty(networkSecurity.NetworkCredential.Domain))
                    {
                        // Argument order must match the constructor: user name, password, domain.
                        ConstructorInfo constructorInfo = typeof(NetworkSecurity).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string) });
                        // The password is written into the generated constructor call as given.
                        return new InstanceDescriptor(constructorInfo, new object[] { networkSecurity.NetworkCredential.UserName,
                            networkSecurity.NetworkCredential.Password, networkSecurity.NetworkCredential.Domain });
                    }
                    else
                    {
                        // Two-argument constructor, user name then password, used when there is no
                        // domain.
                        ConstructorInfo constructorInfo = typeof(NetworkSecurity).GetConstructor(new Type[] { typeof(string), typeof(string) });
                        // The argument order must match the constructor signature: user name, then
                        // password.
                        return new InstanceDescriptor(constructorInfo, new object[] { networkSecurity.NetworkCredential.UserName,
                            networkSecurity.NetworkCredential.Password });
                    }
                }
                else
                {
                    // This branch runs only when CustomNetworkCredential is false, so the bool
                    // constructor always gets false.
                    ConstructorInfo constructorInfo = typeof(NetworkSecurity).GetConstructor(new Type[] { typeof(bool) });
                    // Passing the property keeps the constructor argument in step with the flag,
                    // which here is always false.
                    return new InstanceDescriptor(constructorInfo, new object[] { networkSecurity.CustomNetworkCredential });
                }
            }
            // Destinations other than InstanceDescriptor are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion

    #region Interface INetworkSecurity

    /// <summary>
    /// Interface for non-serializable internal implementation of network security class.
    /// </summary>
    [ContractClassFor(typeof(_NetworkSecurity))]
    internal abstract class _NetworkSecurityContract : _NetworkSecurity
    {
        #region Property implementations

        /// <summary>
        /// Returns a string that represents the object, for user display and information purposes.
        /// Used mainly for tooltips and other debugging purposes.
        /// </summary>
        /// <value>A string that represents the item identification, for user display purposes.</value>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use their own network credentials.
        /// </summary>
        /// <value>
        /// <b>true</b> if the user is using his own credentials; otherwise, <b>false</b>.
        /// Default value is <b>false</b>.
        /// </value>
        /// <remarks>
        /// <para>
        /// Setting this property to <b>false</b> automatically sets <see cref="NetworkCredential"/> to
        /// a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </para>
        /// <para>
        /// Setting this property to <b>true</b> does not set <see cref="NetworkCredential"/> to anything.
        /// </para>
        /// </remarks>
        public abstract bool CustomNetworkCredential { get; set; }

        /// <summary>
        /// Returns true if the object is considered configured to be used for logon purposes,
        /// returns false otherwise. Used internally.
        /// </summary>
        /// <value>
        /// <b>true</b> if the object is considered configured to be used for logon purposes,
        /// else <b>false</b>.
        /// </value>
        public abstract bool IsConfigured { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the currently logged-on user.
        /// </summary>
        /// <value>
        /// <b>true</b> if the current user is logged-on; otherwise, <b>false</b>.
        /// </value>
        /// <remarks>
        /// <para>
        /// Property <b>IsCurrentUser</b> does not show the state of privileges. It simply shows
        /// if the session is interactive or network (that is, whether the session is running
        /// in the user account or not).
        /// </para>
        /// </remarks>
        public abstract bool IsCurrentUser { get; set; }

        /// <summary>
        /// Returns true if the object is [considered] <b>null</b>, returns <b>false</b> otherwise.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is related to the way how standard network security objects are represented by their properties,
        /// so the standard objects do not need to get their whole content consumed by the calling class.
        /// </para>
        /// </remarks>
        public abstract bool IsNull { get; }

        /// <summary>
        /// Gets or sets the network credentials that are sent to the server and used in authenticating the request.
        /// </summary>
        /// <value>
        /// A <see cref="NetworkCredential2"/> that represents the credentials associated with the request.
        /// Default value is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </value>
        /// <remarks>
        /// <para>
        /// Assigning a non-<b>null</b> value to this property automatically sets
        /// <see cref="CustomNetworkCredential"/> property to <b>true</b>.
        /// </para>
        /// <para>
        /// Setting this property to <b>null</b> (<b>Nothing</b> in Visual Basic)
        /// does not set the <b>CustomNetworkCredential</b> to <b>false</b>.
        /// </para>
        /// <para>
        /// If you set this property to <b>null</b> (<b>Nothing</b> in Visual Basic), the request will use
        /// default credentials. If you do not specify credentials to the class, it will automatically use
        /// default credentials.
        /// </para>
        /// <para>
        /// You should, however, explicitly set this property to <b>null</b> (<b>Nothing</b> in Visual Basic)
        /// in the case when you need the request to use default credentials and you do not want the request
        /// to default to using the custom network credentials that you specified.
        /// </para>
        /// </remarks>
        public NetworkCredential2 NetworkCredential { get { ContractUtils.EnsuresNotNullResult<NetworkCredential2>(); return default(NetworkCredential2); } set { ContractUtils.RequiresNotNull(value, "value"); } }

        #endregion

        #region Method implementations

        /// <summary>
        /// Forwards the interface member to Object.GetType.
        /// </summary>
        Type _NetworkSecurity.GetType()
        {
            // Returns the concrete runtime type of the implementation.
            return this.GetType();
        }

        #endregion
    }

    #endregion
}
