/*
 * Declares the OPC-UA browsing element kinds, the COM automation interfaces for the browse dialog,
 * its inputs and its inputs/outputs, and the presentation classes that tell a generic browse tree
 * how to show hosts and OPC-UA nodes. UANodeNodePresentation answers the tree's questions about
 * icons, columns, text and fonts for node browse nodes. The icon GUIDs returned by
 * GetNodeIconGuids are exactly the ones GetBrowseStateIcons turns into images. The single column
 * GUID returned by GetTypeColumns is the one that GetColumnParameters and GetContent recognize.
 * Its PresentationScheme is set in the constructor, must stay non-null under the invariant, and is
 * read by GetInfoText and ModifyNodeStyle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Forms;
using BriviNex.EasyOpc.UA.Forms.Properties;
using Resource1 = BriviNex.EasyOpc.UA.Forms.Properties.Resource1;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// The numbers 0 to 4 are assigned explicitly and the type is COM-visible with a fixed Guid, so
    /// a number stored by a COM or automation caller keeps its meaning only while these values stay
    /// the same.
    /// </summary>
    [ComVisible(true)]
    [Description("One of element types used in OPC-UA browsing, such as an endpoint, a node, etc.")]
    [Designable]
    [Editor("BriviNex.EasyOpc.UA.Design.UAElementTypeEditor, BriviNex.AlleRoDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Guid("D462B6F2-A9A3-4AD4-98EA-28F45003CF9C")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_etc")]
    public enum UAElementType
    {
        /// <summary>
        /// Zero is the default value of any enum field, so an element type that was never assigned
        /// reads as None.
        /// </summary>
        [Description("No element.")]
        [DisplayNameEx("None")]
        None = 0,

        [Description("A host (computer) element.")]
        [DisplayNameEx("Host")]
        Host = 1,

        [Description("An OPC-UA (server) endpoint element.")]
        [DisplayNameEx("OPC-UA Endpoint")]
        Endpoint = 2,

        [Description("An OPC-UA node in an address space.")]
        [DisplayNameEx("OPC-UA Node")]
        Node = 3,

        [Description("An OPC-UA attribute of a node.")]
        [DisplayNameEx("OPC-UA Attribute")]
        Attribute = 4,
    }

    /// <summary>
    ///   COM interface through which the .NET object is accessed as OLE Automation component.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UABrowseDialogContract))]
    [Description("Displays a dialog with various OPC-UA nodes (elements) from which the user can select.")]
    [Guid("7A206458-84DE-4066-ABD3-41016B63C32A")]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseDialog
    {
        /// <summary>
        /// Any public GetType can satisfy this member, including the one every object inherits from
        /// Object, so automation clients can reach the .NET Type through the interface.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member of the automation interface, which
        /// late-bound callers read when they use the object itself as a value.
        /// </summary>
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

        /// <summary>
        /// The owner parameter defaults to null, so automation callers may omit it.
        /// </summary>
        [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        DialogResult ShowDialog([CanBeNull] IWin32Window owner = null);

        /// <summary>
        /// Mode, Inputs, InputsOutputs and Outputs declare only getters and are marked never null,
        /// so through this interface these objects can be read and used but not replaced.
        /// </summary>
        [NotNull]
        UABrowseMode Mode
        {
            [Description("Determines the browsing mode.")]
            get;
        }

        [NotNull]
        UABrowseInputs Inputs
        {
            [Description("Contains inputs to the browsing.")]
            get;
        }

        [NotNull]
        UABrowseInputsOutputs InputsOutputs
        {
            [Description("Contains inputs/outputs to/from the browsing.")]
            get;
        }

        [NotNull]
        UABrowseOutputs Outputs
        {
            [Description("Contains outputs from the browsing.")]
            get;
        }

        bool Simulated
        {
            [Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
            get;
            set;
        }
    }

    /// <summary>
    ///   COM interface through which the .NET object is accessed as OLE Automation component.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UABrowseInputsContract))]
    [Description("Contains inputs to OPC-UA user browsing.")]
    [Guid("8DEC0ADC-E183-47BD-BB3D-EA22ADA30341")]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseInputs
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
    }

    /// <summary>
    /// Adds no members of its own, only a public parameterless constructor, so all of its behavior
    /// comes from HostNodePresentation.
    /// </summary>
    internal class UAHostNodePresentation : HostNodePresentation
    {
        public UAHostNodePresentation()
        {
        }
    }

    /// <summary>
    ///   COM interface through which the .NET object is accessed as OLE Automation component.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UABrowseInputsOutputsContract))]
    [Description("Contains inputs/outputs to/from OPC-UA user browsing.")]
    [Guid("C6A5FE28-30F0-40B2-8292-C7D1455150CF")]
    [InterfaceKind(ComInterfaceKind.AutomationInterface)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseInputsOutputs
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
        /// The testing attribute lists null as an invalid value paired with ArgumentNullException,
        /// which records that the setter is expected to reject null instead of storing it.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowseNodeDescriptor CurrentNodeDescriptor
        {
            [Description("Contain information necessary to identify the current node.")]
            get;
            set;
        }

        /// <summary>
        /// Only a getter is declared, so callers work with the one collection the object already
        /// holds and never assign a new one.
        /// </summary>
        [NotNull]
        UABrowseNodeDescriptorCollection SelectionDescriptors
        {
            [Description("Contain information that identifies the selected nodes (for multi-select mode).")]
            get;
        }
    }

    internal partial class UANodeNodePresentation : INodePresentation
    {
        /// <summary>
        /// Identifies the only column this presentation offers. GetTypeColumns returns it, and only
        /// this GUID gets parameters from GetColumnParameters and content from GetContent.
        /// </summary>
        private static readonly Guid BrowsePathColumnGuid = new Guid("4F1A8FB7-1B1B-495F-A376-40B57AEE554A");

        /// <summary>
        /// These three GUIDs are the only values GetNodeIconGuids yields and the only ones
        /// GetBrowseStateIcons accepts, and each maps to one image resource.
        /// </summary>
        private static readonly Guid FolderIconGuid = new Guid("42ACDAE7-6D13-47A5-A6A4-10143F892449");
        private static readonly Guid DataVariableIconGuid = new Guid("622712CE-6B27-4604-BF6A-93E0C7535B0D");
        private static readonly Guid PropertyIconGuid = new Guid("47EE384B-F3C4-488D-8FE4-346188CDC3F8");

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeNodePresentation()
        {
            // Creating the scheme here makes the non-null invariant hold from the start, before
            // any caller can reach GetInfoText or ModifyNodeStyle.
            PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// The invariant below requires this to be non-null. GetInfoText passes it on to the
        /// rich-text builder, and ModifyNodeStyle reads its CodeStyle font.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNullAttribute()]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// For every input, nodeCreated is set to null and false is returned, so no node is ever
        /// created through this presentation.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            nodeCreated = default(object);
            return default(bool);
        }

        /// <summary>
        /// Like CreateNode, this sets newNode to null and returns false for any input.
        /// </summary>
        public bool EditNode(object oldNode, out object newNode)
        {
            newNode = default(object);
            return default(bool);
        }

        /// <summary>
        /// Each known GUID maps to a one-element array. For example, DataVariableIconGuid yields
        /// only the tag_green image.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            if (iconGuid == FolderIconGuid)
                return new BrowseStateIcon[] { Resource1.Places_folder_green };
            if (iconGuid == DataVariableIconGuid)
                return new BrowseStateIcon[] { Resource1.tag_green };
            if (iconGuid == PropertyIconGuid)
                return new BrowseStateIcon[] { Resource1.Properties };
            // Any GUID other than the three icon GUIDs ends here with an ArgumentException that
            // names iconGuid and carries the resource message.
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// For the browse path column, returns parameters built from the resource header text and
        /// the value 400, shown in the Details view. Any other GUID gets the default value of
        /// BrowseColumnParameters.
        /// </summary>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            if (columnGuid == BrowsePathColumnGuid)
                return new BrowseColumnParameters(Resource1.UANodeNodePresentation_BrowsePathColumnHeader, 400) { View = BrowseNodesFormViews.Details };
            return default(BrowseColumnParameters);
        }

        /// <summary>
        /// Returns no columns for any parent, while GetTypeColumns offers the browse path column
        /// for every type.
        /// </summary>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// For the browse path column, a node that is not an IUANodeBrowseNode, or one without a
        /// NodeElement, gets an empty string, and otherwise the node element's BrowsePath as text.
        /// Any other column gets null, not an empty string.
        /// </summary>
        public string GetContent(object node, Guid columnGuid)
        {
            if (columnGuid == BrowsePathColumnGuid)
            {
                var nodeBrowseNode = node as IUANodeBrowseNode;
                if (nodeBrowseNode == null)
                    return "";
                UANodeElement nodeElement = nodeBrowseNode.NodeElement;
                if (nodeElement != null)
                    return nodeElement.BrowsePath.ToString();
                return "";
            }
            return default(string);
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return default(string);
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return default(object);
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return default(object);
        }

        /// <summary>
        /// Only nodes that implement IUANodeBrowseNode get rich text, built from the node and the
        /// current PresentationScheme. Any other node gets null.
        /// </summary>
        public string GetInfoText(object node)
        {
            var iuaNodeBrowseNode = node as IUANodeBrowseNode;
            if (iuaNodeBrowseNode != null)
                return IUANodeBrowseNodeContent.GetRichText(iuaNodeBrowseNode, PresentationScheme);
            return default(string);
        }

        /// <summary>
        /// Unlike GetContent and GetInfoText, this tests for the concrete UANodeBrowseNode class,
        /// so an object that only implements IUANodeBrowseNode gets an empty sequence and no icon.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            var iuaNodeBrowseNode = node as UANodeBrowseNode;
            if (iuaNodeBrowseNode != null)
            {
                UANodeElement nodeElement = iuaNodeBrowseNode.NodeElement;
                if (nodeElement != null)
                {
                    // A Variable that IsProperty reports as a property gets PropertyIconGuid, and
                    // any other Variable gets DataVariableIconGuid. Every other node class, and a
                    // node with no element, gets FolderIconGuid.
                    UANodeClass nodeClass = nodeElement.NodeClass;
                    if (nodeClass == UANodeClass.Variable)
                    {
                        if (nodeElement.IsProperty())
                            return new Guid?[] { PropertyIconGuid };
                        else
                            return new Guid?[] { DataVariableIconGuid };
                    }
                    else
                        return new Guid?[] { FolderIconGuid };
                }
                else
                    return new Guid?[] { FolderIconGuid };
            }
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// The type argument is ignored, so every type gets the same single browse path column.
        /// </summary>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return new Guid[] { BrowsePathColumnGuid };
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// The comparison is exact, so only UANodeBrowseNode gets a type name, and a class derived
        /// from it gets null.
        /// </summary>
        public string GetTypeName(Type type)
        {
            if (type == typeof(UANodeBrowseNode))
                return Resource1.UANodeNodePresentation_UANodeBrowseNode_TypeName;
            return default(string);
        }

        /// <summary>
        /// Returns true only when it changed the font. A node with a display name keeps its style
        /// and returns false. A node with only a browse name is shown in italics. A node with
        /// neither is shown in the scheme's code font.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            bool hasDisplayName;
            bool hasBrowseName;
            // When DetermineNodeAttributes returns false, nodeStyle is left untouched and the tree
            // is told that nothing changed.
            if (!DetermineNodeAttributes(node, out hasDisplayName, out hasBrowseName))
                return false;
            if (hasDisplayName)
                return false;
            if (hasBrowseName)
            {
                // The Font(Font, FontStyle) constructor replaces the prototype's style instead of
                // adding to it, so a bold font becomes italic and loses the bold.
                nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
                return true;
            }
            else
            {
                // Assigns the scheme's own Font object rather than a copy derived from the current
                // style, so the node gets the code style's family, size and style.
                nodeStyle.Font = PresentationScheme.CodeStyle.Font;
                return true;
            }
        }

        /// <summary>
        /// NodeCreated and NodeEdited do nothing, which matches CreateNode and EditNode never
        /// producing a node.
        /// </summary>
        public void NodeCreated(object node)
        {
            return;
        }

        public void NodeEdited(object node)
        {
            return;
        }

        /// <summary>
        /// The invariant call passes the condition, no user message, and the condition's source
        /// text as its three arguments.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(PresentationScheme != null, null, "PresentationScheme != null");
        }
    }
}
