using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Dialog for selecting OPC event areas and sources.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(AEAreaOrSourceDialogContract))]
    [Description("Displays a dialog box from which the user can select OPC-A&E event areas or sources.")]
    [Guid("95393EA9-8524-4AE2-A3E5-1B9B63C12BD4")]
    [InterfaceKind(ComInterfaceKind.Automation)]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _AEAreaOrSourceDialog
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        // ReSharper disable once InconsistentNaming
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <remarks>
        /// This property can be used for debugging purposes.
        /// </remarks>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default member for COM automation clients, so late-bound
            // callers that read the object as a value get this string; moving the DispId changes
            // what those scripts see.
            [Description("The display string for the current object.")]
            get;
        }

        #region Common properties and methods

        /// <summary>
        /// Gets or sets an object that contains data about the control.
        /// </summary>
        /// <returns>
        /// An object that contains data about the control. The default is null.
        /// </returns>
        [CanBeNull]
        object Tag
        {
            // Stored for the caller only; nothing in this contract reads it, and it may hold null.
            [Description("Gets or sets an object that contains data about the control.")]
            get;
            // Any object may be assigned, including null, which is the default value.
            set;
        }

        /// <summary>
        /// Resets the properties of a common dialog to their default values.
        /// </summary>
        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// Runs a common dialog box, optionally parented to the given IWin32Window.
        /// </summary>
        /// <param name="owner">
        /// An implementation of System.Windows.Forms.IWin32Window that will own the modal dialog box.
        /// </param>
        /// <returns>
        /// A <see cref="T:System.Windows.Forms.DialogResult" />.
        /// Values are <see cref="F:System.Windows.Forms.DialogResult.OK" /> if the user clicks OK in the dialog box or otherwise
        /// <see cref="F:System.Windows.Forms.DialogResult.Cancel" />.
        /// </returns>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Determines whether the dialog should retain its appearance (such as location and size) between invocations.
        /// </summary>
        bool RetainAppearance
        {
            // When true, location and size carry over from one ShowDialog call to the next;
            // RevertAppearance puts them back to the configured settings.
            [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
            get;
            // Setting this to false does not itself restore the saved appearance; RevertAppearance
            // does that.
            set;
        }

        /// <summary>
        /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
        /// </summary>
        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        #endregion Common properties and methods

        #region _SizableCommonDialog implementation

        /// <summary>
        /// Determines the (initial) size of the dialog.
        /// </summary>
        // This must be specified as SizeF, because other values incorrectly result in dotted rectangle shapes around the dot
        // in design time when the instrument is dropped on a form, if the font size is non-standard on the form.
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        SizeF SizeFactor
        {
            // A SizeF, not a Size, is kept here for the design-time reason given above; an integer
            // type brings the drawing artefacts back on forms with non-standard fonts.
            [Description("Determines the (initial) size of the dialog.")]
            get;
            set;
        }

        /// <summary>
        /// The name of the size factor. Empty if none of the standard factors.
        /// </summary>
        [CanBeNull]
        string SizeFactorName
        {
            // Read it as a label for SizeFactor; an empty string means the factor matches none of
            // the standard ones, and the value may also be null.
            [Description("The name of the size factor. Empty if none of the standard factors.")]
            get;
            set;
        }

        #endregion _SizableCommonDialog implementation

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        bool MultiSelect
        {
            // With false, the single selection is read through NodeDescriptor; with true, the
            // element arrays may hold more than one entry.
            [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
            get;
            set;
        }

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        // ReSharper disable once InconsistentNaming
        // ReSharper disable once SpellCheckingInspection
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        ServerDescriptor ServerDescriptor
        {
            // Setting null throws ArgumentNullException, as the InvalidValue attribute declares,
            // so the getter never returns null.
            [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
            get;
            // Assign this before ShowDialog so the dialog knows which server to browse.
            set;
        }

        /// <summary>
        /// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source), such as its QualifiedName.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        // ReSharper disable once InconsistentNaming
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedName")]
        AENodeDescriptor NodeDescriptor
        {
            // Null is rejected with ArgumentNullException; use an empty descriptor to mean "no
            // node" rather than null.
            [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
            get;
            // This value is both the starting node shown to the user and the node selected on
            // return.
            set;
        }

        /// <summary>
        /// Contains information gathered about OPC event areas (in OPC event server's area space).
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] AreaElements
        {
            // Typed object[] to stay usable from COM automation; the array is never null but may
            // be empty when no area was picked.
            [Description("Contains information gathered about OPC event areas (in OPC event server's area space).")]
            get;
        }

        /// <summary>
        /// Contains information gathered about OPC nodes (areas or sources in OPC event server's area space).
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] NodeElements
        {
            // Holds areas and sources together, so code that must tell them apart should use
            // AreaElements and SourceElements.
            [Description("Contains information gathered about OPC nodes (areas or sources in OPC event server's area space).")]
            get;
        }

        /// <summary>
        /// Contains information gathered about OPC event sources (in OPC event server's area space).
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] SourceElements
        {
            // Never null; empty when the selection holds no sources.
            [Description("Contains information gathered about OPC event sources (in OPC event server's area space).")]
            get;
        }
    }
}
