/*
 * Contract class for _DAVtq. Clone, DisplayValue and Quality reads must return results, and
 * Quality assignments must supply a value. Value, the timestamps and SetValue are abstract, so
 * what they store is unconstrained here.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_DAVtq))]
    internal abstract class _DAVtqContract : _DAVtq
    {
        Type _DAVtq.GetType()
        {
            return GetType();
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        /// <summary>
        /// DisplayValue is a method distinct from the abstract DisplayString property, and the
        /// contract asks for a string from it.
        /// </summary>
        public string DisplayValue()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        public abstract bool HasValue { get; }

        /// <summary>
        /// Quality is checked in both directions: reads must return one and writes must supply one.
        /// </summary>
        public DAQuality Quality
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                return default(DAQuality);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// SetValue and the Value setter are abstract, so no conditions constrain the stored
        /// values.
        /// </summary>
        public abstract void SetValue(object value);

        public abstract DateTime Timestamp { get; set; }

        public abstract DateTime TimestampLocal { get; set; }

        public abstract object Value { get; set; }

        public abstract Type ValueType { get; }

        public abstract string DisplayString { get; }
    }
}
