/*
 * Code Contracts class for _EasyAESharedParameters. Each of its four explicitly implemented nested
 * parameter sets (client, engine, link and machine) requires a non-null value when set, so an
 * implementation rejects a missing nested object instead of storing it. DisplayString, Clone and
 * StandardName stay abstract and carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAESharedParameters))]
    [CLSCompliant(false)]
    abstract class EasyAESharedParametersContract : _EasyAESharedParameters
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        [NotNull]
        EasyAEClientParameters _EasyAESharedParameters.ClientParameters
        {
            // The default return is only there to compile; no postcondition is stated, so a
            // non-null result depends on the implementation.
            get { return default(EasyAEClientParameters); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }

        [NotNull]
        EasyAEEngineParameters _EasyAESharedParameters.EngineParameters
        {
            get { return default(EasyAEEngineParameters); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }

        [NotNull]
        EasyAELinkParameters _EasyAESharedParameters.LinkParameters
        {
            get { return default(EasyAELinkParameters); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }

        [NotNull]
        BriviNex.EasyOpc.Engine.EasyMachineParameters _EasyAESharedParameters.MachineParameters
        {
            get { return default(BriviNex.EasyOpc.Engine.EasyMachineParameters); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }
    }
}
