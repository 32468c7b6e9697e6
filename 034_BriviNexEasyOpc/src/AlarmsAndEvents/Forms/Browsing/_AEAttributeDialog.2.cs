using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Dialog for selecting OPC event attributes.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(AEAttributeDialogContract))]
    [Description("Displays a dialog box from which the user can select OPC-A&amp;E event attributes.")]
    [Guid("F7B1A96C-69AB-4410-A691-CCA527B641DD")]
    [InterfaceKind(ComInterfaceKind.Automation)]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _AEAttributeDialog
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
            // DispId 0 makes this the default member that COM automation clients read when they
            // take the object as a value.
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
            // Stored for the caller only and may be null; nothing in this contract reads it.
            [Description("Gets or sets an object that contains data about the control.")]
            get;
            // Any object may be assigned, including null, which is the default.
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
            // When true, location and size persist between ShowDialog calls; RevertAppearance
            // restores the configured settings.
            [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
            get;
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
            // Kept as SizeF for the design-time reason given above; an integer size brings the
            // drawing artefacts back.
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
            // An empty string means no standard factor matches, and the value may also be null.
            [Description("The name of the size factor. Empty if none of the standard factors.")]
            get;
            set;
        }

        #endregion _SizableCommonDialog implementation

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple attributes as output.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        bool MultiSelect
        {
            // With false, read the single result from AttributeId and AttributeElement; with true,
            // use AttributeIds and AttributeElements.
            [Description("Determines whether the dialog allows the user to select multiple attributes as output.")]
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
            // Setting null throws ArgumentNullException, so the getter never returns null; set it
            // before ShowDialog.
            [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
            get;
            set;
        }

        /// <summary>
        /// Event category ID.
        /// </summary>
        int CategoryId
        {
            // Attributes are listed per event category, so this value chooses which attributes the
            // dialog offers.
            [Description("Event category ID.")]
            get;
            set;
        }

        /// <summary>
        /// Event attribute ID.
        /// </summary>
        int AttributeId
        {
            // Holds the single-selection result; it is an int, so it carries no "none" marker of
            // its own.
            [Description("Event attribute ID.")]
            get;
            set;
        }

        /// <summary>
        /// A collection of attribute Ids.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        Int32Collection AttributeIds
        {
            // Assigning null throws ArgumentNullException; assign an empty collection to clear the
            // selection.
            [Description("A collection of attribute Ids.")]
            get;
            // The collection is replaced as a whole, so the dialog's contents follow whatever
            // instance was set last.
            set;
        }

        /// <summary>
        /// Contains information gathered about an OPC event attribute.
        /// </summary>
        [CanBeNull]
        AEAttributeElement AttributeElement
        {
            // Null when no single attribute is selected, for example after Cancel.
            [Description("Contains information gathered about an OPC event attribute.")]
            get;
        }

        /// <summary>
        /// A collection of attribute elements.
        /// </summary>
        [NotNull]
        AEAttributeElementCollection AttributeElements
        {
            // Never null; empty when nothing was selected.
            [Description("A collection of attribute elements.")]
            get;
        }
    }
}
