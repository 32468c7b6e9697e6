using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Security;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// Interface for non-serializable internal implementation of Kerberos token information class.
    /// </summary>
    [ContractClassFor(typeof(_KerberosTokenInfo))]
    internal abstract class _KerberosTokenInfoContract : _KerberosTokenInfo
    {
        #region Property implementations

        /// <summary>
        /// Returns a string that represents the token information, for user display and information purposes.
        /// Used mainly for tooltips and other debugging purposes.
        /// </summary>
        /// <value>A string that represents the item identification, for user display purposes.</value>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets an informal (special) name of a network security object.
        /// </summary>
        /// <value>The informal name.</value>
        /// <remarks>
        /// <para>
        /// Some standard special network security objects (e.g. <see cref="Security.NetworkSecurity.Default"/>) 
        /// will reply with non-<b>null</b> <b>StandardName</b> value, with
        /// the <b>Equality</b>implementation used to compare the standard names.
        /// </para>
        /// <para>
        /// User-defined network security objects are free to set any value. Only values that uniquely
        /// identify security information are suitable for meaningful use of this property.
        /// </para>
        /// <para>
        /// If the object gets serialized, but a non-<b>null</b> value of <b>StandardName</b> is
        /// encountered during serialization, an exception leading to abortion of the
        /// serialization is raised (since the serialization would not produce reliable results).
        /// </para>
        /// </remarks>
        public abstract string StandardName { get; set; }

        /// <summary>
        /// Gets a value that unambiguously identifies the [token] profile of this token information object.
        /// </summary>
        /// <value>
        /// A string that identifies the token profile.
        /// </value>
        public abstract string TokenProfile { get; }

        /// <summary>
        /// Returns true if the object is considered configured to be used for identification purposes,
        /// returns false otherwise.
        /// </summary>
        /// <value>
        /// <b>true</b> if the object is considered configured to be used for identification purposes,
        /// else <b>false</b>.
        /// </value>
        public abstract bool IsConfigured { get; }

        /// <summary>
        /// Returns true if the object is [considered] <b>null</b>, returns <b>false</b> otherwise.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is related to the way how standard objects are represented by their properties,
        /// so the standard objects do not need to get their whole content consumed by the calling class.
        /// </para>
        /// </remarks>
        public abstract bool IsNull { get; }

        /// <summary>
        /// Gets or sets the network security parameters used with the Kerberos token.
        /// </summary>
        /// <value>
        /// A <see cref="BriviNex.BaseLib.Security.NetworkSecurity"/> object.
        /// </value>
        public NetworkSecurity NetworkSecurity { get { ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Security.NetworkSecurity>(); return default(BriviNex.BaseLib.Security.NetworkSecurity); } set { ContractUtils.RequiresNotNull(value, "value"); } }

        #endregion

        #region Method implementations

        /// <summary>
        /// Forwards the interface member to Object.GetType.
        /// </summary>
        Type _KerberosTokenInfo.GetType()
        {
            // Returns the concrete runtime type.
            return this.GetType();
        }

        #endregion
    }
}
