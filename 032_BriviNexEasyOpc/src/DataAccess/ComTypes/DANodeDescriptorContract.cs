/*
 * Contract class for _DANodeDescriptor, with the same shape as the item descriptor contract but
 * without AccessPath or RequestedDataType. Match must be given an argument, and Clone must return
 * a typed DANodeDescriptor. Every other member is abstract and states no conditions.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Navigation;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_DANodeDescriptor))]
    internal abstract class DANodeDescriptorContract : _DANodeDescriptor
    {
        Type _DANodeDescriptor.GetType()
        {
            return GetType();
        }

        public bool Match(object other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Clone returns the typed DANodeDescriptor rather than object, and the contract asks
        /// ContractUtils to ensure a result.
        /// </summary>
        public DANodeDescriptor Clone()
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default(DANodeDescriptor);
        }

        public abstract string DisplayString { get; }

        public abstract string ArgumentString { get; }

        public abstract BrowsePath BrowsePath { get; set; }

        public abstract bool IsNull { get; }

        public abstract bool IsRoot { get; }

        public abstract string ItemId { get; set; }

        public abstract string NodeId { get; }

        public abstract string NodePath { get; set; }
    }
}
