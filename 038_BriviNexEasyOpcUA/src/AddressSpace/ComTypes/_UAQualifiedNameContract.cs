/*
 * Declares the contract of the qualified name interface through a ContractClassFor pairing. The
 * getters of ExpandedText, Name and NamespaceUriString, and the results of Clone and Format, are
 * promised non-null. The setters impose nothing on their values. DisplayString and IsNull stay
 * abstract, and the explicit GetType member exposes the runtime type.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    /// <summary>
    /// Contract class for <see cref="_UAQualifiedName" />.
    /// </summary>
    [ContractClassFor(typeof(_UAQualifiedName))]
    internal abstract class _UAQualifiedNameContract : _UAQualifiedName
    {
        #region Explicit interface implementation for _UAQualifiedName

        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public string ExpandedText
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // There is no requirement on the value, so null may be set, but later reads still
            // promise a non-null string.
            set { }
        }

        public abstract bool IsNull { get; }

        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public string NamespaceUriString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public string Format(string defaultNamespaceUriString)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        #endregion

        #region Explicit interface implementation for ITypeAccessor

        /// <summary>
        /// The simple name GetType binds to object.GetType here, so this returns the runtime type
        /// without recursing.
        /// </summary>
        Type _UAQualifiedName.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
