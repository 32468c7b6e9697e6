/*
 * Binds null-related conditions to _DAPropertyDescriptor implementations. The property identifier
 * must be present both when read and when written. The qualified name string must read as
 * non-null, and Clone must return a descriptor.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAPropertyDescriptor))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class DAPropertyDescriptorContract : _DAPropertyDescriptor
    {
        public abstract string DisplayString { get; }

        #region // Properties

        public abstract bool IsNull { get; }

        public DAPropertyId PropertyId
        {
            get
            {
                // The identifier is guarded on both sides, so a descriptor never reports or stores
                // a null DAPropertyId.
                ContractUtils.EnsuresNotNullResult<DAPropertyId>();
                return default(DAPropertyId);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public string QualifiedNameString
        {
            get
            {
                // The getter must return a non-null string even when nothing was assigned, because
                // the empty setter accepts any value.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        #endregion // Properties

        public DAPropertyDescriptor Clone()
        {
            // Clone must never return null.
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return default(DAPropertyDescriptor);
        }

        Type _DAPropertyDescriptor.GetType()
        {
            return GetType();
        }
    }
}
