/*
 * Declares the conditions of the node element interface through a ContractClassFor pairing.
 * Reference-typed setters reject null values, and the getters, Clone and ToUANodeDescriptor
 * promise non-null results. Members that are value-typed or need no condition, such as IsForward
 * and NodeClass, stay abstract. The default returns only make the bodies compile. An explicit
 * GetType member routes the interface call to the runtime type.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    /// <summary>
    /// Contract class for <see cref="_UANodeElement" />.
    /// </summary>
    [ContractClassFor(typeof(_UANodeElement))]
    internal abstract class _UANodeElementContract : _UANodeElement
    {
        #region Explicit interface implementation for _UANodeElement

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        public UAQualifiedName BrowseName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
                return default(UAQualifiedName);
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public UABrowsePath BrowsePath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                return default(UABrowsePath);
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public UANodeId NodeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public abstract bool IsForward { set; get; }

        public string DisplayName
        {
            // The setter has no requirement, so a null display name may be assigned, yet the
            // getter still promises a non-null string, so an implementation has to produce text in
            // that case.
            set { }
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public abstract UANodeClass NodeClass { set; get; }

        public UANodeId ReferenceTypeId
        {
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
        }

        public UANodeId TypeDefinition
        {
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return default(UANodeId);
            }
        }

        /// <summary>
        /// Conversion to a descriptor is promised non-null, so callers need no null check on the
        /// result.
        /// </summary>
        public UANodeDescriptor ToUANodeDescriptor()
        {
            ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
            return default(UANodeDescriptor);
        }

        #endregion

        #region Explicit interface implementation for ITypeAccessor

        /// <summary>
        /// Inside the class the simple name GetType binds to object.GetType, because explicit
        /// interface members cannot be called by name, so this returns the runtime type instead of
        /// recursing.
        /// </summary>
        Type _UANodeElement.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
