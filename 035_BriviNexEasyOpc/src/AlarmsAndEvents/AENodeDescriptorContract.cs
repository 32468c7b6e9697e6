/*
 * Supplies the Code Contracts conditions for _AENodeDescriptor. Match must be given a non-null
 * object, and Clone must yield a non-null AENodeDescriptor; every other member stays abstract with
 * no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ContractClassFor(typeof(_AENodeDescriptor))]
    internal abstract class AENodeDescriptorContract : _AENodeDescriptor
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
            // A null other is a contract violation rather than a false result; the false returned
            // here is never what callers see.
            ContractUtils.RequiresNotNull(other, nameof(other));

            return false;
        }

        public abstract string QualifiedName { get; set; }

        public AENodeDescriptor Clone()
        {
            ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();

            return null;
        }

        Type _AENodeDescriptor.GetType()
        {
            return this.GetType();
        }
    }
}
