/*
 * Declares the COM-visible contract of a dialog in which the user picks an OPC "Classic" server.
 * The contract supports late binding. Callers set the search inputs (Location, ServerClass or
 * UrlString, ServerFamilies, Technologies) and the size and appearance options, then call
 * ShowDialog and read the chosen server from ServerElement. Reset and RevertAppearance let one
 * instance be run again without leftover state. The fixed Guid is how COM clients find this
 * interface, so changing it breaks clients built against it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.ComTypes;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>OpcServerDialog</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcServerDialogContract))]
    [Description("Displays a dialog box from which the user can select an OPC \"Classic\" server.")]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [GeneratedTestCategory("OpcClassic")]
    [Guid("50F0BA3D-30B6-40C6-882A-323484B9DD4C")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcServerDialog
    {
        /// <summary>
        /// An implementing class can satisfy this with its inherited System.Object.GetType, which
        /// makes the runtime type reachable through the interface.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this the default member, so a late-bound client that uses the object as a
        /// plain value gets this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Free-form caller data with no typed contract; the annotation allows null.
        /// </summary>
        [CanBeNull]
        object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

        /// <summary>
        /// Call this before reusing one instance when settings from an earlier run must not carry
        /// over.
        /// </summary>
        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// A null owner, which is also the default, runs the dialog without a parent window; check
        /// the returned DialogResult before reading ServerElement.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// When true, location and size from the previous run are reused; RevertAppearance discards
        /// them and goes back to the configured values.
        /// </summary>
        bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        /// <summary>
        /// A SizeF, so width and height get separate factors; SizeFactorName names the pair when it
        /// matches a standard factor.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        SizeF SizeFactor { [Description("Determines the (initial) size of the dialog.")] get; set; }

        /// <summary>
        /// An empty string means the current SizeFactor matches none of the standard factors; the
        /// annotation also allows null.
        /// </summary>
        [CanBeNull]
        string SizeFactorName { [Description("The name of the size factor. Empty if none of the standard factors.")] get; set; }

        /// <summary>
        /// A value type, so unlike the string inputs below it has no null state.
        /// </summary>
        ServerFamilies ServerFamilies { [Description("The server family or families.")] get; set; }

        /// <summary>
        /// The getter is annotated non-null while the setter accepts null, so readers need no null
        /// check even after null was assigned.
        /// </summary>
        [NotNull]
        string Location { [Description("The name of computer that is to be browsed for OPC servers.")] get; [CanBeNull] set; }

        /// <summary>
        /// Takes either a ProgID or a CLSID in braces; follows the same null contract as Location.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        string ServerClass { [Description("Contains ProgID or {CLSID} of the OPC server.")] get; [CanBeNull] set; }

        /// <summary>
        /// Follows the same null contract as Location: null may be assigned, but a read is
        /// annotated non-null.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string UrlString { [Description("A URL string of the resource.")] get; [CanBeNull] set; }

        /// <summary>
        /// A read-only result of the dialog that the annotation allows to be null, so check it
        /// before use.
        /// </summary>
        [CanBeNull]
        ServerElement ServerElement { [Description("Information about the OPC server selected in the dialog box.")] get; }

        OpcTechnologies Technologies { [Description("The OPC technology or technologies.")] get; set; }
    }
}
