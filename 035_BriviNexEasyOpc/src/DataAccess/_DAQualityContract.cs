/*
 * Sets the _DAQuality contract. StandardName must read non-null, and SetQualityAndSubStatus bounds
 * its two arguments. All other quality, status and limit members are abstract and unconstrained.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAQuality))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class _DAQualityContract : _DAQuality
    {
        public abstract string DisplayString { get; }

        #region // Properties

        public string StandardName
        {
            get
            {
                // Implementations must return a non-null name, and the setter is unconstrained.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public abstract bool CarriesValue { get; }

        public abstract DAQualities InternalValue { get; set; }

        public abstract bool IsBad { get; }

        public abstract bool IsGood { get; }

        public abstract bool IsUncertain { get; }

        public abstract DALimitChoice LimitBitField { get; set; }

        public abstract int NumericalValue { get; set; }

        public abstract DAQualityChoice QualityChoiceBitField { get; }

        public abstract DAStatusChoice StatusBitField { get; set; }

        #endregion // Properties

        #region // Operations

        public void SetQualityAndSubStatus(DAQualityChoice qualityChoice, short subStatus)
        {
            // qualityChoice must lie between 0 and DAQualityChoice.Good inclusive, and
            // "qualityChoice" is the failure message. Because no exception type is given, a
            // violation raises the contract tools' own failure rather than an argument exception.
            Contract.Requires((0 <= qualityChoice) && (qualityChoice <= DAQualityChoice.Good), "qualityChoice");
            // subStatus must fit in four bits, 0 to 0xF: for example 15 passes, while 16 or -1
            // throws ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>((0 <= subStatus) && (subStatus <= 0xF), "subStatus");
        }

        #endregion // Operations

        Type _DAQuality.GetType()
        {
            return GetType();
        }
    }
}
