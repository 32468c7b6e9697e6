using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Navigation;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using AddressSpace_DANodeElement = BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;
using BriviNex.EasyOpc.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    /// <summary>
    /// Contains information gathered about an OPC node (branch or 
    /// leaf in OPC-DA server's address space).
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I", Justification = "_Edbl")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID", Justification = "Reviewed.")]
    [ComVisible(true)]
    [Guid("6417F9C2-4DCF-4D44-BF21-5B0959229784")]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).")]
    [MembersFrom(typeof (_NodeElement))]
    [InterfaceKind(ComInterfaceKind.Dual)]
    [ContractClass(typeof(DANodeElementContract))]
    [CLSCompliant(false)]
    public interface _DANodeElement
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Being in an interface, cannot instantly convert to a property because would break binary compatibility.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Specifies the browse path for the OPC node.
        /// </summary>
        [CanBeNull]
        BrowsePath BrowsePath { [Description("Specifies the browse path for the OPC node.")] get; set; }

        /// <summary>
        /// The element has children and can be used for a subsequent browse.
        /// </summary>
        bool HasChildren { [Description("The element has children and can be used for a subsequent browse.")] get; set; }
        
        /// <summary>
        /// Determines whether this element describes a root of the address space.
        /// </summary>
        bool IsRoot { [Description("Determines whether this element describes a root of the address space.")] get; }
        
        /// <summary>
        /// Short user friendly portion of the namespace pointing to the element.
        /// </summary>
        [NotNull]
        string Name { [Description("Short user friendly portion of the namespace pointing to the element.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The node is a branch (a "folder" the can contain other nodes).
        /// </summary>
        bool IsBranch { [Description("The node is a branch (a \"folder\" the can contain other nodes).")] get; set; }

        /// <summary>
        /// The element is a leaf.
        /// </summary>
        bool IsLeaf { [Description("The element is a leaf.")] get; set; }

        /// <summary>
        /// This element is a “hint” leaf versus being a valid item.
        /// </summary>
        bool IsHint { [Description("This element is a “hint” leaf versus being a valid item.")] get; }
        
        /// <summary>
        /// This element is an item, i.e. it is a leaf but not a hint.
        /// </summary>
        bool IsItem { [Description("This element is an item, i.e. it is a leaf but not a hint.")] get; }
        
        /// <summary>
        /// The unique identifier for this item.
        /// </summary>
        [CanBeNull]
        string ItemId { [Description("The unique identifier for this item.")] get; set; }

        /// <summary>
        /// The node path for this node. Only used with OPC XML.
        /// </summary>
        [CanBeNull]
        string NodePath { [Description("The node path for this node. Only used with OPC XML.")] get; set; }
    }
}
