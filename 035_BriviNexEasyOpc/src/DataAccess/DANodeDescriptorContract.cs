/*
 * States the contract for _DANodeDescriptor. Match requires an argument to compare against, and
 * Clone must return a descriptor. Every property is abstract and free of conditions, including
 * ItemId.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DANodeDescriptor))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class DANodeDescriptorContract : _DANodeDescriptor
    {
        public abstract string DisplayString { get; }
        public abstract string ArgumentString { get; }
        public abstract BrowsePath BrowsePath { get; set; }
        public abstract bool IsNull { get; }
        public abstract bool IsRoot { get; }
        public abstract string NodeId { get; }
        public abstract string NodePath { get; set; }

        public bool Match(object other)
        {
            // Comparing with null is a precondition failure rather than a false result.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }
    
        #region // Properties

        public abstract string ItemId { get; set; }

        #endregion // Properties

        public DANodeDescriptor Clone()
        {
            // Callers may use the cloned descriptor without a null check.
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default(DANodeDescriptor);
        }

        Type _DANodeDescriptor.GetType()
        {
            // The explicit interface member forwards to Object.GetType, not to itself.
            return GetType();
        }
    }
}
