using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// Interface for non-serializable internal implementation of token information.
    /// </summary>
    [ContractClassFor(typeof(_UserNameTokenInfo))]
    internal abstract class _UserNameTokenInfoContract : _UserNameTokenInfo
    {
        #region Property implementations

        /// <summary>
        /// Returns a string that represents the user name token information, for user display and information purposes.
        /// Used mainly for tooltips and other debugging purposes.
        /// </summary>
        /// <value>A string that represents the item identification, for user display purposes.</value>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets an informal (special) name of a network security token information object.
        /// </summary>
        /// <value>The informal name.</value>
        /// <remarks>
        /// <para>
        /// Some network security token information objects will reply with their standard name value in property
        /// <see cref="StandardName"/> 
        /// with the <see cref="Equality"/> implementation used to compare the standard names.
        /// </para>
        /// <para>
        /// User-defined network security objects are free to set any value.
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
        /// Gets or sets the password for the user name identity credentials.
        /// </summary>
        /// <value>A string.</value>
        public string Password { get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); } set { } }

        /// <summary>
        /// Gets or sets the user name for the user name identity credentials.
        /// </summary>
        /// <value>A string.</value>
        public string UserName { get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); } set { } }

        #endregion

        #region Method implementations

        /// <summary>
        /// Forwards the interface member to Object.GetType.
        /// </summary>
        Type _UserNameTokenInfo.GetType()
        {
            // Returns the concrete runtime type.
            return this.GetType();
        }

        #endregion
    }
}
