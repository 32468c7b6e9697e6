/*
 * Declares the COM-visible interfaces for OPC Classic browsing: two list-shaped collections, a
 * browse element with one slot per kind of address-space item, an outputs object, and two dialogs,
 * one for picking a computer and server and one for picking a server only. No behaviour lives
 * here. Each interface fixes a member set, a COM identity through its Guid, and null expectations
 * through annotations, and names a contract class through ContractClass. The outputs interface
 * uses the element type twice: once as the current node and once as the item type of a collection
 * for multi-select.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region _OpcBrowseNodeDescriptorCollection
    /// <summary>
    /// Items are read back typed through the indexer, but Add, Contains, IndexOf, Insert and Remove
    /// all take object, which the AllowWiderInputs flag on InterfaceKind marks as intended. The
    /// Guid is the interface identifier that COM clients bind to, so changing it breaks clients
    /// built against the old value. The suppressions exist because the leading underscore and the
    /// Collection suffix break the named naming rules.
    /// </summary>
    [CLSCompliant(false)]
    [Collection(typeof(OpcBrowseNodeDescriptor))]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseNodeDescriptorCollectionContract))]
    [Description("A collection of OpcBrowseNodeDescriptors.")]
    [Guid("A92E4086-E2D0-4B07-8E19-5D7B5B0A3364")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OpcBrowseNodeDescriptors")]
    public interface _OpcBrowseNodeDescriptorCollection
    {
        /// <summary>
        /// Null is declared an invalid value for this indexer, paired with ArgumentNullException,
        /// and reads are declared non-null. Under these annotations every stored descriptor is
        /// expected to be a real object.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        OpcBrowseNodeDescriptor this[int index]
        {
            [Description("Gets or sets the element at the specified index.")]
            get;
            set;
        }

        /// <summary>
        /// Read-only, so the size changes only through Add, Insert, Remove, RemoveAt and Clear.
        /// </summary>
        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        /// <summary>
        /// This is the non-generic IEnumerator, so each item arrives as object and a .NET caller
        /// must cast it to OpcBrowseNodeDescriptor.
        /// </summary>
        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        /// <summary>
        /// Remove identifies the item by value and reports through its bool whether an occurrence
        /// was removed. RemoveAt identifies it by position and returns nothing.
        /// </summary>
        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);
    }
    #endregion

    #region _OpcBrowseNodeElement
    /// <summary>
    /// Holds nine independent, nullable, settable slots, one per kind of browsed item. Nothing in
    /// the interface ties them together, so any combination may be null, and a reader must test
    /// each slot it needs. MembersFrom names _Info as a further source of members.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseNodeElementContract))]
    [Description("Contains an OPC \"Classic\" user browse element, i.a. all available information obtained about a node.")]
    [Guid("CF1B2DFF-EF65-472A-8BA0-19BD6232C866")]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseNodeElement
    {
        /// <summary>
        /// GetType is declared here because COM clients see only interface members, so this is how
        /// they can query the runtime type. The CA1716 suppression covers the clash of this name
        /// with a keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member for late-bound IDispatch callers. A
        /// script that uses the object where a plain value is expected therefore reads this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [CanBeNull]
        ComputerElement ComputerElement
        {
            [Description("Contains information gathered about a computer.")]
            get;
            set;
        }

        [CanBeNull]
        ServerElement ServerElement
        {
            [Description("Contains information gathered about an OPC server.")]
            get;
            set;
        }

        /// <summary>
        /// The two DA-prefixed slots are separate, so a node and a property can be stored in the
        /// same element at once. The AE-prefixed slots that follow work the same way for the
        /// event-server kinds.
        /// </summary>
        [CanBeNull]
        DANodeElement DANodeElement
        {
            [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
            get;
            set;
        }

        [CanBeNull]
        DAPropertyElement DAPropertyElement
        {
            [Description("Contains information gathered about an OPC property.")]
            get;
            set;
        }

        [CanBeNull]
        AECategoryElement AECategoryElement
        {
            [Description("Contains information gathered about an OPC event category.")]
            get;
            set;
        }

        [CanBeNull]
        AEAttributeElement AEAttributeElement
        {
            [Description("Contains information gathered about an OPC event attribute.")]
            get;
            set;
        }

        [CanBeNull]
        AEConditionElement AEConditionElement
        {
            [Description("Contains information gathered about an OPC event condition.")]
            get;
            set;
        }

        /// <summary>
        /// The CA1704 suppression is there because the analyzer's dictionary flags "Subcondition"
        /// as misspelled.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        AESubconditionElement AESubconditionElement
        {
            [Description("Contains information about an OPC event subcondition.")]
            get;
            set;
        }

        [CanBeNull]
        AENodeElement AENodeElement
        {
            [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
            get;
            set;
        }
    }
    #endregion

    #region _OpcBrowseNodeElementCollection
    /// <summary>
    /// Has the same ten members as the descriptor collection and differs only in its item type,
    /// OpcBrowseNodeElement, so code written for one reads the same against the other. Inputs are
    /// again object-typed, with wider inputs allowed.
    /// </summary>
    [CLSCompliant(false)]
    [Collection(typeof(OpcBrowseNodeElement))]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseNodeElementCollectionContract))]
    [Description("A collection of OpcBrowseNodeElements.")]
    [Guid("24D5CF0C-88BF-446B-BA78-BBDC022D1EBE")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OpcBrowseNodeElements")]
    public interface _OpcBrowseNodeElementCollection
    {
        /// <summary>
        /// Null is declared invalid here too, paired with ArgumentNullException, so a slot is not
        /// meant to be cleared by assigning null. Use Remove or RemoveAt instead.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        OpcBrowseNodeElement this[int index]
        {
            [Description("Gets or sets the element at the specified index.")]
            get;
            set;
        }

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Because item is typed object, a .NET caller gets no compile-time check that it passes an
        /// OpcBrowseNodeElement.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);
    }
    #endregion

    #region _OpcBrowseOutputs
    /// <summary>
    /// Pairs one required current element with a collection for multi-select. MembersFrom names
    /// _Info here as well, matching the browse element interface.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcBrowseOutputsContract))]
    [Description("Contains outputs from OPC \"Classic\" user browsing.")]
    [Guid("361172AA-7D78-48B9-87D2-C0908E70FD1E")]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcBrowseOutputs
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The current element can be replaced but not cleared. Null is declared invalid with
        /// ArgumentNullException, and reads are declared non-null.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        OpcBrowseNodeElement CurrentNodeElement
        {
            [Description("Contains information gathered about the current node.")]
            get;
            set;
        }

        /// <summary>
        /// There is only a getter, so callers change the selection through Add, Remove, Insert or
        /// Clear on the returned collection rather than by assigning a new one.
        /// </summary>
        [NotNull]
        OpcBrowseNodeElementCollection SelectionElements
        {
            [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
            get;
        }
    }
    #endregion

    #region _OpcComputerAndServerDialog
    /// <summary>
    /// On top of the shared dialog members, adds a ManualNodes switch, one settable
    /// ServerDescriptor that identifies both computer and server, and two read-only, nullable
    /// result elements. Since ComputerElement and ServerElement have no setters, a caller can
    /// preset the choice only through ServerDescriptor.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcComputerAndServerDialogContract))]
    [Description("Displays a dialog box from which the user can select a computer and an OPC server residing on it.")]
    [Guid("B27210A2-2E46-4417-B549-714B50BC7C86")]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcComputerAndServerDialog
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Tag holds any caller data of type object and may be null.
        /// </summary>
        [CanBeNull]
        object Tag
        {
            [Description("Gets or sets an object that contains data about the control.")]
            get;
            set;
        }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        /// <summary>
        /// The owner parameter defaults to null, so callers may omit it. The CA1026 suppression
        /// covers the use of this default value, and the CX1421 entry on parameter #0 covers the
        /// same optional argument.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// RetainAppearance and RevertAppearance work on the same stored appearance: the flag
        /// controls whether location and size carry over between invocations, and RevertAppearance
        /// returns them to the configured settings.
        /// </summary>
        bool RetainAppearance
        {
            [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
            get;
            set;
        }

        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        SizeF SizeFactor
        {
            [Description("Determines the (initial) size of the dialog.")]
            get;
            set;
        }

        /// <summary>
        /// The name is declared nullable, though its description says it is empty, not null, when
        /// the factor is none of the standard ones.
        /// </summary>
        [CanBeNull]
        string SizeFactorName
        {
            [Description("The name of the size factor. Empty if none of the standard factors.")]
            get;
            set;
        }

        /// <summary>
        /// Only this dialog has ManualNodes. The server-only dialog below has no such switch.
        /// </summary>
        bool ManualNodes
        {
            [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
            get;
            set;
        }

        ServerFamilies ServerFamilies
        {
            [Description("The server family or families.")]
            get;
            set;
        }

        /// <summary>
        /// Null is declared invalid with ArgumentNullException, and reads are declared non-null, so
        /// a caller always gets a descriptor to inspect.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        ServerDescriptor ServerDescriptor
        {
            [Description("Identifies the computer and the OPC server.")]
            get;
            set;
        }

        [CanBeNull]
        ComputerElement ComputerElement
        {
            [Description("Information about the computer selected in the dialog box.")]
            get;
        }

        [CanBeNull]
        ServerElement ServerElement
        {
            [Description("Information about the OPC server selected in the dialog box.")]
            get;
        }
    }
    #endregion

    #region _OpcServerDialog
    /// <summary>
    /// Unlike the computer-and-server dialog, names the server through three separate strings,
    /// Location, ServerClass and UrlString, instead of a ServerDescriptor. It also adds
    /// OpcTechnologies and returns only a ServerElement, with no ComputerElement and no
    /// ManualNodes.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(OpcServerDialogContract))]
    [Description("Displays a dialog box from which the user can select an OPC \"Classic\" server.")]
    [Guid("50F0BA3D-30B6-40C6-882A-323484B9DD4C")]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [MembersFrom(typeof(_SizableCommonDialog))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OpcServerDialog
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [CanBeNull]
        object Tag
        {
            [Description("Gets or sets an object that contains data about the control.")]
            get;
            set;
        }

        [Description("Resets the properties of a common dialog to their default values.")]
        void Reset();

        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        bool RetainAppearance
        {
            [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
            get;
            set;
        }

        [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
        void RevertAppearance();

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        SizeF SizeFactor
        {
            [Description("Determines the (initial) size of the dialog.")]
            get;
            set;
        }

        [CanBeNull]
        string SizeFactorName
        {
            [Description("The name of the size factor. Empty if none of the standard factors.")]
            get;
            set;
        }

        ServerFamilies ServerFamilies
        {
            [Description("The server family or families.")]
            get;
            set;
        }

        /// <summary>
        /// The getter is declared non-null while the setter accepts null. A caller may therefore
        /// assign null yet read the value back without a null check. ServerClass and UrlString
        /// below follow the same pattern.
        /// </summary>
        [NotNull]
        string Location
        {
            [Description("The name of computer that is to be browsed for OPC servers.")]
            get;
            [CanBeNull]
            set;
        }

        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        string ServerClass
        {
            [Description("Contains ProgID or {CLSID} of the OPC server.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The property stays a string despite CA1056, so callers pass plain text rather than a
        /// System.Uri.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string UrlString
        {
            [Description("A URL string of the resource.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Read-only and nullable, so a caller must test it for null before use and cannot preset
        /// it through this property.
        /// </summary>
        [CanBeNull]
        ServerElement ServerElement
        {
            [Description("Information about the OPC server selected in the dialog box.")]
            get;
        }

        /// <summary>
        /// Only this dialog has Technologies, a value of type OpcTechnologies. The
        /// computer-and-server dialog exposes ServerFamilies alone.
        /// </summary>
        OpcTechnologies Technologies
        {
            [Description("The OPC technology or technologies.")]
            get;
            set;
        }
    }
    #endregion
}
