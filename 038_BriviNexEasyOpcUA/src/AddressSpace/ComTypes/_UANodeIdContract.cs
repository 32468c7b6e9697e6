/*
 * Declares the contract of the node id interface through a ContractClassFor pairing. The getters
 * of ExpandedText, GuidIdentifierString, NamespaceUriString, StandardName and StringIdentifier
 * promise non-null strings, while their setters impose no condition. Among the properties declared
 * here, OpaqueIdentifier is the only one whose setter rejects null. Match requires a non-null
 * argument, and Format promises a non-null result. Value-typed members stay abstract, and the
 * explicit GetType member exposes the runtime type to interface callers.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    /// <summary>
    /// Contract class for <see cref="_UANodeId" />.
    /// </summary>
    [ContractClassFor(typeof(_UANodeId))]
    internal abstract class _UANodeIdContract : _UANodeId
    {
        #region Explicit interface implementation for _UANodeId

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
            // The setter is empty, so null may be assigned, but the getter must still return a
            // non-null string, so an implementation has to turn null into some text.
            set { }
        }

        public abstract Guid GuidIdentifier { get; set; }

        public string GuidIdentifierString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public abstract object Identifier { get; set; }

        public abstract bool IsNull { get; }

        public abstract int NamespaceIndex { get; set; }

        public string NamespaceUriString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public abstract UANodeIdType NodeIdType { get; set; }

        public abstract int NumericIdentifier { get; set; }

        public object[] OpaqueIdentifier
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object[]>();
                return default(object[]);
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public string StringIdentifier
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        /// <summary>
        /// Only the result is constrained; defaultNamespaceUriString carries no requirement, so
        /// null is an allowed argument.
        /// </summary>
        public string Format(string defaultNamespaceUriString)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        public bool Match(object other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default(bool);
        }

        #endregion

        #region Explicit interface implementation for ITypeAccessor

        /// <summary>
        /// The simple name GetType resolves to object.GetType, not to this explicit member, so
        /// there is no recursion.
        /// </summary>
        Type _UANodeId.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
