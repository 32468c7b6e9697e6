/*
 * Code Contracts class for _AEEventType. Only Clone and the StandardName getter carry contracts,
 * and both promise non-null results. The kind flags, InternalValue and NumericalValue are left
 * abstract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_AEEventType))]
    internal abstract class _AEEventTypeContract : _AEEventType
    {
        #region _AEEventType Members

        public object Clone()
        {
            // Clone must return a non-null object.
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public string StandardName
        {
            get
            {
                // Reading StandardName never yields null. The setter states no precondition.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        public abstract bool IsSimple
        {
            get;
            set;
        }

        public abstract bool IsTracking
        {
            get;
            set;
        }

        public abstract bool IsCondition
        {
            get;
            set;
        }

        public abstract AEEventTypes InternalValue
        {
            get;
            set;
        }

        /// <summary>
        /// No contract links NumericalValue to InternalValue, so any consistency between them is
        /// left to implementations.
        /// </summary>
        public abstract int NumericalValue
        {
            get;
            set;
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        #region _AEEventType Members

        /// <summary>
        /// Forwards to System.Object.GetType instead of recursing into this member.
        /// </summary>
        System.Type _AEEventType.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
