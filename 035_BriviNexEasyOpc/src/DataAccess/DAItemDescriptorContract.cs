/*
 * Sets the conditions every _DAItemDescriptor implementation must keep. The access path getter
 * must never yield null, a requested data type must pass DAUtilities validation, Match needs an
 * argument and Clone must produce a descriptor. Members shared with node descriptors stay abstract
 * and carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAItemDescriptor))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class DAItemDescriptorContract : _DAItemDescriptor
    {
        public abstract string DisplayString { get; }
        public abstract string ArgumentString { get; }
        public abstract BrowsePath BrowsePath { get; set; }
        public abstract bool IsNull { get; }
        public abstract bool IsRoot { get; }
        public abstract string NodeId { get; }
        public abstract string NodePath { get; set; }
        public abstract string ItemId { get; set; }

        #region // Properties

        public string AccessPath
        {
            get
            {
                // A missing access path must be reported as a non-null string; assignment is
                // unconstrained.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public VarType RequestedDataType
        {
            // Only assignment is checked, through DAUtilities.ValidateDataType.
            set { DAUtilities.ValidateDataType(value, "value"); }
        }

        #endregion // Properties

        #region // Operations

        public bool Match(object other)
        {
            // Match requires a non-null argument, while its boolean result is left open.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        public DAItemDescriptor Clone()
        {
            // Clone must always return a descriptor, never null.
            ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
            return default(DAItemDescriptor);
        }

        #endregion // Operations

        Type _DAItemDescriptor.GetType()
        {
            return GetType();
        }
    }
}
