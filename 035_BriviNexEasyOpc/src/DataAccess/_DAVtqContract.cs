/*
 * Constrains _DAVtq implementations. Quality must be non-null when read or assigned, and
 * DisplayValue must return a string. Value, the timestamps and SetValue are abstract and
 * unconstrained.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAVtq))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class _DAVtqContract : _DAVtq
    {
        public abstract String DisplayString { get; }
        public abstract Type ValueType { get; }

        #region // Properties

        public abstract bool HasValue { get; }

        public DAQuality Quality
        {
            get
            {
                // Every value-timestamp-quality object must report a quality object, and null
                // assignment fails the precondition.
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return default(DAQuality);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public abstract DateTime Timestamp { get; set; }

        public abstract DateTime TimestampLocal { get; set; }

        public abstract object Value { get; set; }
        #endregion // Properties

        public String DisplayValue()
        {
            // A non-null display string is required even when the object carries no value.
            ContractUtils.EnsuresNotNullResult<string>();
            return default(String);
        }

        /// <summary>
        /// Left abstract, so no condition applies to the argument, including null.
        /// </summary>
        public abstract void SetValue(object value);

        Type _DAVtq.GetType()
        {
            return GetType();
        }
    }
}
