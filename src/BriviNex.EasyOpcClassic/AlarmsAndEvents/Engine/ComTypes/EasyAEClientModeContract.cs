/*
 * Contract class for _EasyAEClientMode; its only condition is a postcondition guaranteeing that
 * AcknowledgerId never reads as null.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAEClientMode))]
    abstract class EasyAEClientModeContract : _EasyAEClientMode
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        [NotNull]
        string _EasyAEClientMode.AcknowledgerId
        {
            [System.Diagnostics.Contracts.Pure]
            [NotNull]
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return default(string);
            }
            // The setter states no precondition, so null may be assigned, and an implementation
            // has to turn it into a non-null value to keep the getter's guarantee.
            [param: CanBeNull]
            set { }
        }
    }
}
