/*
 * Declares the COM-visible (dual by .NET default) view of an absolute browse path: a starting node
 * ID plus an ordered collection of browse path elements. Scripting and COM clients build a path by
 * setting StartingNodeId and Elements, then extending it with AppendElement, AppendRelative,
 * Combine or the Try variants. They read it back through Length, IsEmpty, IsNull, GetLastElement,
 * Format, or ToUANodeDescriptor for use where a node descriptor is expected.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.Parsing;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    /// <summary>
    /// OPC-UA absolute browse path. A starting node, and sequence of browse path elements that denotes a path
    /// from the starting node in the OPC-UA address space.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UABrowsePathContract))]
    [Description("OPC-UA absolute browse path. A starting node, and sequence of browse path elements that denotes a path from the starting node in the OPC-UA address space.")]
    [Guid("36B8484E-1E5B-4D82-B542-787AC6FE74DA")]
    [InterfaceKind(ComInterfaceKind.ImplicitDefaultInterface)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowsePath
    {
        /// <summary>
        /// Redeclared on the interface so COM clients can call it as an ordinary member; CA1716 is
        /// suppressed because GetType clashes with a keyword in Visual Basic.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID 0 is the COM default member, so late-bound clients that use the object as a
        /// plain value get this display string.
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
        /// The element collection may legitimately be empty, but the declaration marks a null
        /// assignment as invalid with ArgumentNullException.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        UABrowsePathElementCollection Elements
        {
            [Description("A sequence of browse path elements that form the browse path, beginning from the starting node. May be an empty sequence.")]
            get;
            set;
        }

        /// <summary>
        /// IsNull is defined in terms of this node ID, yet assigning null is declared invalid, so a
        /// null path must come from a null-valued node ID object rather than a null reference.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId StartingNodeId
        {
            [Description("The starting node Id of the browse path.")]
            get;
            set;
        }

        /// <summary>
        /// Emptiness concerns only the elements, independent of the starting node: a path with a
        /// valid starting node and zero elements has Length 0, IsEmpty true and IsNull false.
        /// </summary>
        bool IsEmpty
        {
            [Description("Determines whether the current browse path represents is empty, i.e. contains no elements.")]
            get;
        }

        bool IsNull
        {
            [Description("Determines whether the current browse path is null (has a null starting node Id).")]
            get;
        }

        /// <summary>
        /// Counts elements only, so the starting node does not contribute; a path with three
        /// elements has Length 3.
        /// </summary>
        int Length
        {
            [Description("The length of the OPC-UA browse path, i.e. the count of the browse path elements it consists of.")]
            get;
        }

        /// <summary>
        /// Typed as object so automation clients can pass wrapped instances; the accepted element
        /// types are not fixed by this declaration.
        /// </summary>
        [Description("Appends a browse name to the end of the current browse path.")]
        void AppendElement([NotNull] object element);

        [Description("Appends a sequence of browse path elements to the end of the current OPC-UA browse path.")]
        void AppendRelative([NotNull] object more);

        /// <summary>
        /// The CA1054 suppression targets parameter index 1, the namespace URI string, which is
        /// kept as a string so COM clients need no URI object.
        /// </summary>
        [Description("Combines the current OPC-UA browse path with a given relative browse path string.")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        void Combine([CanBeNull] string more, [CanBeNull] string defaultNamespaceUriString);

        [Description("Formats the browse path element into a string.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        string Format([CanBeNull] string defaultNamespaceUriString);

        /// <summary>
        /// Kept as a method rather than a property, hence the CA1024 suppression.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Description("Obtains the last browse path element of the current OPC-UA browse path.")]
        [NotNull]
        UABrowsePathElement GetLastElement();

        [Description("Converts a browse path to a node descriptor.")]
        [NotNull]
        UANodeDescriptor ToUANodeDescriptor();

        /// <summary>
        /// Unlike Combine, which returns nothing, this variant takes parsing flags and returns a
        /// StringParsingError object that may be null; CA1054 is suppressed for parameter index 2,
        /// the namespace URI string.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        StringParsingError TryAppendRelative(UABrowsePathParsingFlags parsingFlags, [CanBeNull] string more,
            [CanBeNull] string defaultNamespaceUriString);

        /// <summary>
        /// Same shape as TryAppendRelative, but its input is described as a browse path string
        /// rather than a relative one.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        StringParsingError TryCombine(UABrowsePathParsingFlags parsingFlags, [CanBeNull] string more,
            [CanBeNull] string defaultNamespaceUriString);
    }
}
