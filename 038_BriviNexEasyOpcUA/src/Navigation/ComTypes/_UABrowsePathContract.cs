/*
 * Contract class for the _UABrowsePath interface. The Code Contracts tools attach the conditions
 * in these bodies to every implementation of the interface. It requires non-null input for the
 * StartingNodeId setter and for AppendElement. It promises non-null results from Clone,
 * StartingNodeId, Format, GetLastElement and ToUANodeDescriptor.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.Parsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    [ContractClassFor(typeof(_UABrowsePath))]
    internal abstract partial class _UABrowsePathContract : _UABrowsePath
    {
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }
        public UANodeId StartingNodeId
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
        public void AppendElement(object element)
        {
            ContractUtils.RequiresNotNull(element, "element");
        }
        public string Format(string defaultNamespaceUriString)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
        public UABrowsePathElement GetLastElement()
        {
            // Both the IsEmpty flag and the Elements sequence are checked, so an empty path fails
            // with InvalidOperationException instead of yielding an element.
            Contract.Requires<InvalidOperationException>(!IsEmpty, "The OPC-UA browse path must not be empty.");
            Contract.Requires<InvalidOperationException>(Elements.Any(), null);
            ContractUtils.EnsuresNotNullResult<UABrowsePathElement>();
            return null;
        }
        public UANodeDescriptor ToUANodeDescriptor()
        {
            ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
            return null;
        }
        /// <summary>
        /// Inside the explicit implementation, the call resolves to Object.GetType, which returns
        /// the runtime type instead of recursing.
        /// </summary>
        Type _UABrowsePath.GetType()
        {
            return this.GetType();
        }
        public abstract string DisplayString { get; }
    }
}
