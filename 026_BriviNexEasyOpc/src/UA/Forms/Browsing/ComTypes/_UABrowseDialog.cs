/*
 * Declares the COM-visible, late-bindable contract of a dialog for selecting OPC-UA nodes. Its
 * settings are split across four read-only sub-objects: Mode for behavior, Inputs, InputsOutputs
 * for values that go in and come back changed, and Outputs for results. Callers adjust those
 * objects in place, run ShowDialog, and then read InputsOutputs and Outputs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseDialog</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Displays a dialog with various OPC-UA nodes (elements) from which the user can select.")]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [ContractClass(typeof(_UABrowseDialogContract))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("7A206458-84DE-4066-ABD3-41016B63C32A")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseDialog
    {
        /// <summary>
        /// An implementing class can satisfy this with its inherited System.Object.GetType.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this the default value member for late-bound clients.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [CanBeNull]
        object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// A null owner, the default, runs the dialog unparented; check the returned DialogResult
        /// before reading the result objects.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Read-only and non-null: configure the mode by setting members on the returned object,
        /// not by replacing it.
        /// </summary>
        [NotNull]
        UABrowseMode Mode { [Description("Determines the browsing mode.")] get; }

        /// <summary>
        /// Follows the same read-only, non-null pattern as Mode.
        /// </summary>
        [NotNull]
        UABrowseInputs Inputs { [Description("Contains inputs to the browsing.")] get; }

        [NotNull]
        UABrowseInputsOutputs InputsOutputs { [Description("Contains inputs/outputs to/from the browsing.")] get; }

        /// <summary>
        /// Read-only and non-null like the other sub-objects, so it can be read right after
        /// ShowDialog without a null check.
        /// </summary>
        [NotNull]
        UABrowseOutputs Outputs { [Description("Contains outputs from the browsing.")] get; }

        /// <summary>
        /// When true, the browseable data behind the dialog is simulated rather than obtained from
        /// servers.
        /// </summary>
        bool Simulated { [Description("Determines whether the underlying browseable data for this dialog will be simulated.")] get; set; }
    }
}
