/*
 * Contract class for _DAQuality. Beyond the result conditions on Clone and StandardName, its
 * checks are range limits in SetQualityAndSubStatus. The bit-field properties and InternalValue
 * are abstract, so their assignments are unchecked.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_DAQuality))]
    internal abstract class _DAQualityContract : _DAQuality
    {
        Type _DAQuality.GetType()
        {
            return GetType();
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract bool CarriesValue { get; }

        public abstract string DisplayString { get; }

        public abstract DAQualities InternalValue { get; set; }

        public abstract bool IsBad { get; }

        public abstract bool IsGood { get; }

        public abstract bool IsUncertain { get; }

        public abstract DALimitChoice LimitBitField { get; set; }

        public abstract int NumericalValue { get; set; }

        public abstract DAQualityChoice QualityChoiceBitField { get; }

        public void SetQualityAndSubStatus(DAQualityChoice qualityChoice, short subStatus)
        {
            // qualityChoice must lie in 0 through 3, a two-bit range. This non-generic Requires
            // reports a contract failure with "qualityChoice" as its message, not a specific
            // exception. For example, (DAQualityChoice)4 fails.
            Contract.Requires((0 <= qualityChoice) && (qualityChoice <= (DAQualityChoice)0x3), "qualityChoice");
            // subStatus must lie in 0 through 15, a four-bit range. A value of 16 or -1 throws
            // ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>((0 <= subStatus) && (subStatus <= 0xF), "subStatus");
        }

        public abstract DAStatusChoice StatusBitField { get; set; }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }
    }
}
