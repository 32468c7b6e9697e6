/*
 * Contract class for _DAItemDescriptor. Match needs an argument to compare with, Clone must return
 * a typed DAItemDescriptor, AccessPath reads must produce a result, and requested data types go
 * through a DAUtilities validator. BrowsePath, NodePath, ItemId and the other abstract members
 * state no conditions.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Navigation;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_DAItemDescriptor))]
    internal abstract class DAItemDescriptorContract : _DAItemDescriptor
    {
        /// <summary>
        /// Unqualified GetType resolves to Object.GetType, because explicit interface members
        /// aren't in scope by name.
        /// </summary>
        Type _DAItemDescriptor.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Match must be given an argument. The bool returned here is only a placeholder, and no
        /// result condition is stated.
        /// </summary>
        public bool Match(object other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        public DAItemDescriptor Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
            return default(DAItemDescriptor);
        }

        public abstract string DisplayString { get; }

        public abstract string ArgumentString { get; }

        public abstract BrowsePath BrowsePath { get; set; }

        public string AccessPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // AccessPath writes carry no condition, while reads ask ContractUtils to ensure a
            // result.
            set
            {
            }
        }

        public VarType RequestedDataType
        {
            set
            {
                // Requested data types are checked by DAUtilities.ValidateDataType, with the
                // parameter name "value".
                DAUtilities.ValidateDataType(value, "value");
            }
        }

        public abstract bool IsNull { get; }

        public abstract bool IsRoot { get; }

        public abstract string NodeId { get; }

        public abstract string NodePath { get; set; }

        public abstract string ItemId { get; set; }
    }
}
