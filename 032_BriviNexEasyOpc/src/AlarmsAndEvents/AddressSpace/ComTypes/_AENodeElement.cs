/*
 * Declares the COM-visible interface for a node in an event server's area space, which is either
 * an area or a source. A node carries its short name, its fully qualified name and its browse
 * path. It also has flags for whether it is an area, a source or a root, and whether it has
 * children that a further browse can return. Unlike the other element interfaces here, its common
 * members come from _NodeElement rather than _Info.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Navigation;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(AENodeElementContract))]
    [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
    [Guid("E0E7FA5B-2DAE-47B1-8053-08E2D2544EE1")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(EasyOpc.ComTypes._NodeElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AENodeElement
    {
        /// <summary>
        /// GetType is redeclared so it appears on the COM interface. The suppression covers GetType
        /// being a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member for late-bound clients.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// BrowsePath may be null, and so may QualifiedName, unlike Name, whose getter is annotated
        /// NotNull.
        /// </summary>
        [CanBeNull]
        BrowsePath BrowsePath
        {
            [Description("Specifies the browse path for the OPC node.")]
            get;
            set;
        }

        bool HasChildren
        {
            [Description("The element has children and can be used for a subsequent browse.")]
            get;
            set;
        }

        /// <summary>
        /// IsRoot has no setter on this interface, unlike IsArea, IsSource and HasChildren.
        /// </summary>
        bool IsRoot
        {
            [Description("Determines whether this element describes a root of the address space.")]
            get;
        }

        /// <summary>
        /// Name is annotated NotNull on read but accepts null on write, so an implementation has to
        /// map null to a non-null string. The node collection is keyed by this name.
        /// </summary>
        [NotNull]
        string Name
        {
            [Description("Short user friendly portion of the namespace pointing to the element.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// IsArea and IsSource are independent settable flags. Nothing in the interface ties one to
        /// the other.
        /// </summary>
        bool IsArea
        {
            [Description("The node is an event area (a \"folder\" the can contain other nodes).")]
            get;
            set;
        }

        bool IsSource
        {
            [Description("The node is an event source that can provide OPC events.")]
            get;
            set;
        }

        [CanBeNull]
        string QualifiedName
        {
            [Description("The fully qualified name for this area or source.")]
            get;
            set;
        }
    }
}
