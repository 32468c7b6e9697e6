/*
 * Declares the settings of an alarms and events client. They are two parameter objects and a flag
 * that chooses a connection not shared with other instances. The interface is hidden from COM
 * through ComVisible(false). Its InterfaceCompositor attribute names
 * EasyAEClientSettingsCompositor in the Internal namespace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
// ReSharper disable InconsistentNaming
// ReSharper disable PossibleInterfaceMemberAmbiguity

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ComVisible(false)]
    [ContractClass(typeof(IEasyAEClientSettingsContract))]
    [Description("Provides access to settings for IEasyAEClient objects.")]
    [InterfaceCompositor(typeof(Internal.EasyAEClientSettingsCompositor))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IEasyAEClient")]
    public interface IEasyAEClientSettings
    {
        /// <summary>
        /// Assigning null is declared invalid and paired with ArgumentNullException, so this
        /// property always has to hold a parameter object.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        AlarmsAndEvents.Engine.EasyAEInstanceParameters InstanceParameters { get; set; }

        /// <summary>
        /// This set is separate from InstanceParameters and is the one that applies while Isolated
        /// is true. Assigning null is rejected in the same way.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        AlarmsAndEvents.Engine.EasyAEAdaptableParameters IsolatedParameters { get; set; }

        /// <summary>
        /// A plain bool that switches between a shared connection and an isolated one.
        /// </summary>
        [Description("Specifies that you wish that the object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        bool Isolated { get; set; }
    }
}
