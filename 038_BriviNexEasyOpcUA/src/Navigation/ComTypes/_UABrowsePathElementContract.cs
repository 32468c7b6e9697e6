/*
 * Contract class for _UABrowsePathElement, applied by the Code Contracts tools to each
 * implementation. ReferenceTypeId and TargetName must be set to non-null values and are promised
 * non-null when read. Clone and Format also return non-null. The flag properties and DisplayString
 * carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    [ContractClassFor(typeof(_UABrowsePathElement))]
    internal abstract class _UABrowsePathElementContract : _UABrowsePathElement
    {
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }
        public abstract UABrowsePathElementType ElementType { get; set; }
        public abstract bool IncludeSubtypes { get; set; }
        public abstract bool IsConfigured { get; }
        public abstract bool IsNull { get; }
        public abstract bool IsSimple { get; }
        public abstract bool ReferenceIsInverse { get; }
        public abstract bool ReferenceTypeImplied { get; }
        /// <summary>
        /// The getter's postcondition and the setter's precondition together keep the reference
        /// type id non-null on both sides of the interface.
        /// </summary>
        public UANodeId ReferenceTypeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        public UAQualifiedName TargetName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        public abstract string DisplayString { get; }
        public string Format(string defaultNamespaceUriString)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
        /// <summary>
        /// Inside the explicit implementation, the call resolves to Object.GetType, giving the
        /// runtime type instead of recursing.
        /// </summary>
        Type _UABrowsePathElement.GetType()
        {
            return this.GetType();
        }
    }
}
