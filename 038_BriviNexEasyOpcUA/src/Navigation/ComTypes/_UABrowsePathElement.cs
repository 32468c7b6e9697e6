/*
 * Declares the COM-visible (dual by .NET default) view of one browse path step. The settable
 * members are ElementType, IncludeSubtypes, ReferenceTypeId and TargetName, which together say
 * which reference to follow and which browse name to match. The classification flags IsConfigured,
 * IsNull, IsSimple, ReferenceIsInverse and ReferenceTypeImplied are read-only, so clients inspect
 * them but cannot assign them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    /// <summary>
    /// Represents an element in the OPC-UA browse path.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UABrowsePathElementContract))]
    [Description("Represents an element in the OPC-UA browse path.")]
    [Guid("F78C4C94-2D2D-4DCC-BAFF-68A86AD33627")]
    [InterfaceKind(ComInterfaceKind.ImplicitDefaultInterface)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowsePathElement
    {
        /// <summary>
        /// Redeclared so it joins the COM-visible member set; CA1716 is suppressed because GetType
        /// is a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID 0 makes this the default member that late-bound clients read when the object
        /// is used as a value.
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
        /// Takes one of the UABrowsePathElementType values: AnyHierarchical ('/'), AnyComponent
        /// ('.'), ForwardReference or InverseReference.
        /// </summary>
        UABrowsePathElementType ElementType
        {
            [Description("The type of this OPC-UA browse path element.")]
            get;
            set;
        }

        /// <summary>
        /// Only meaningful together with ReferenceTypeId, because it widens matching from that
        /// reference type to its subtypes.
        /// </summary>
        bool IncludeSubtypes
        {
            [Description("Determines whether subtypes of the specified reference type should be followed.")]
            get;
            set;
        }

        /// <summary>
        /// Read-only through this interface, like the other classification flags below.
        /// </summary>
        bool IsConfigured
        {
            [Description("Determines whether this browse path element object is configured.")]
            get;
        }

        bool IsNull
        {
            [Description("Determines whether this browse path element object is null.")]
            get;
        }

        /// <summary>
        /// Matches the AnyHierarchical case in its description: a forward step over any
        /// hierarchical reference.
        /// </summary>
        bool IsSimple
        {
            [Description("Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.")]
            get;
        }

        /// <summary>
        /// Read-only here; inverse direction is reported, not assigned, through this interface.
        /// </summary>
        bool ReferenceIsInverse
        {
            [Description("Determines whether this browse path element should follow an inverse reference.")]
            get;
        }

        bool ReferenceTypeImplied
        {
            [Description("Determines whether the reference type is implied in this browse path element.")]
            get;
        }

        /// <summary>
        /// Declared to reject a null assignment with ArgumentNullException.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId ReferenceTypeId
        {
            [Description("The type of reference to follow.")]
            get;
            set;
        }

        /// <summary>
        /// Declared to reject a null assignment with ArgumentNullException; this browse name is
        /// what a step matches against.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAQualifiedName TargetName
        {
            [Description("The browse name of the target node.")]
            get;
            set;
        }

        /// <summary>
        /// The namespace URI argument may be null.
        /// </summary>
        [Description("Formats the browse path element into a string.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        string Format([CanBeNull] string defaultNamespaceUriString);
    }
}
