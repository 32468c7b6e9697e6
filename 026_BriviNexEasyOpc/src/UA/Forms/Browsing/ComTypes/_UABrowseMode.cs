/*
 * Declares the COM-visible, late-bindable contract for the settings that control how an OPC-UA
 * browse dialog behaves. Three flags decide whether users can add nodes by hand, select several
 * nodes, and see branches in the list view. Two UAElementType values mark which part of the
 * selection is fixed in advance and what the user must pick to finish. A filter and a node-class
 * value limit what is browsed and what can be selected. Clone gives a copy, so one mode can seed
 * several dialogs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseMode</c> class, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Determines the OPC-UA user browsing mode.")]
    [InterfaceKind(ComInterfaceKind.DispatchOrDual)]
    [ContractClass(typeof(_UABrowseModeContract))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("87F93898-E860-4E9B-993B-2CACD0E02502")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseMode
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

        /// <summary>
        /// Typed as object, so cast the copy back before use.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// When true, users may add entries such as computers and OPC servers themselves instead of
        /// only picking browsed ones.
        /// </summary>
        bool ManualNodes { [Description("Determines whether the user will be allowed to add nodes (such as computers and OPC servers) manually.")] get; [Description("Determines whether the user will be allowed to add nodes (such as computers and OPC servers) manually.")] set; }

        /// <summary>
        /// Goes with SelectionDescriptors on the inputs/outputs object, which carries the chosen
        /// nodes in multi-select mode.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        bool MultiSelect { [Description("Determines whether the dialog allows the user to select multiple nodes as output.")] get; [Description("Determines whether the dialog allows the user to select multiple nodes as output.")] set; }

        /// <summary>
        /// When true, the list view also shows the browseable tree branches.
        /// </summary>
        bool ShowListBranches { [Description("Determines whether the list view will also show the browseable tree branches.")] get; [Description("Determines whether the list view will also show the browseable tree branches.")] set; }

        /// <summary>
        /// Takes one of None, Host, Endpoint, Node or Attribute; the part of the selection at this
        /// level is given on input and the user cannot change it. For example, Endpoint here with
        /// SelectElementType set to Node fixes the server endpoint and leaves the user to pick a
        /// node within it.
        /// </summary>
        UAElementType AnchorElementType { [Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")] get; [Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")] set; }

        /// <summary>
        /// Both getter and setter are annotated non-null, so assign a filter object, not null.
        /// </summary>
        [NotNull]
        UANodeBrowseFilter NodeBrowseFilter { [Description("Filter for OPC-UA node browsing.")] get; [Description("Filter for OPC-UA node browsing.")] set; }

        /// <summary>
        /// Limits which node classes may be selected; this is separate from NodeBrowseFilter, which
        /// filters the browsing itself.
        /// </summary>
        UANodeClass SelectableNodeClasses { [Description("The classes of nodes that the user is allowed to select in the dialog.")] get; [Description("The classes of nodes that the user is allowed to select in the dialog.")] set; }

        /// <summary>
        /// The dialog can be finished only once an element of this type is selected; it uses the
        /// same None through Attribute scale as AnchorElementType.
        /// </summary>
        UAElementType SelectElementType { [Description("The type of the element that the user needs to select in order to finalize the dialog.")] get; [Description("The type of the element that the user needs to select in order to finalize the dialog.")] set; }
    }
}
