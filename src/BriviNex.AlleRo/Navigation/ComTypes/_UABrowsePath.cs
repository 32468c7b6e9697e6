using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.Parsing;
using BriviNex.EasyOpc.UA.ValueDomains;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    #region Ancillary interface declarations

    /// <summary>
    /// Interface of <see cref="UABrowsePath"/>.
    /// </summary>
    /// <remarks><note type="inherit">When inheriting, please document only differences from the base type.</note></remarks>
    [CLSCompliant(false), ComVisible(true), Guid("36B8484E-1E5B-4D82-B542-787AC6FE74DA")]
    [InterfaceKind(ComInterfaceKind.DispatchInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [Description(
        "OPC-UA absolute browse path. A starting node, and sequence of browse path elements that denotes a path from the starting node in the OPC-UA address space.")]
    public interface _UABrowsePath
    {
        #region General methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>String that represents the current object.</returns>
        [NotNull, Description("Returns a string that represents the current object.")]
        // ReSharper disable once HeuristicUnreachableCode
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current object.</param>
        /// <returns>true if the specified <see cref="T:System.Object"></see> is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>Hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the <see cref="T:System.Type"></see> of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [ThrowsNothing, CanBeNull, Description("Gets the Type of the current instance.")]
        // ReSharper disable once HeuristicUnreachableCode
        System.Type GetType();

        #endregion

        #region Public properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0), ImplementedThrough(typeof(object), nameof(object.ToString)), CanBeNull]
        // ReSharper disable once UnusedMemberInSuper.Global
        string DisplayString
        {
            // DispId 0 makes this the COM default member, implemented through object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [NotNull, Description("Creates a new object that is a copy of the current instance.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        object Clone();

        /// <summary>
        /// Node Id of the starting node for the browse path.
        /// </summary>
        [NotNull, BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UANodeId StartingNodeId
        {
            // Never returns null; IsNull reports whether this ID is the null node ID.
            [Description("The starting node Id of the browse path.")]
            get;
            // Assigning null throws ArgumentNullException; use a null node ID value to express no
            // starting node.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Node descriptor of the starting node for the browse path.
        /// </summary>
        [CanBeNull]
        UANodeDescriptor StartingNodeDescriptor
        {
            // Unlike StartingNodeId this may be null, and it need not hold a node Id; Flatten
            // computes an equivalent path whose descriptor does where possible.
            [Description("The starting node descriptor of the browse path.")]
            get;
            // May be set to null.
            set;
        }

        /// <summary>
        /// A sequence of browse path elements that form the browse path, beginning from the starting node.
        /// It may be an empty sequence.
        /// </summary>
        [NotNull, ItemNotNull, BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        // ReSharper disable once UnusedMemberInSuper.Global
        UABrowsePathElementCollection Elements
        {
            // An empty sequence is valid and denotes the starting node itself; Length and IsEmpty
            // both derive from this collection.
            [Description(
                "A sequence of browse path elements that form the browse path, beginning from the starting node. It may be an empty sequence.")]
            get;
            // Assigning null throws ArgumentNullException; clear the collection instead to get an
            // empty path.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Determines whether the current browse path is null (has a null starting node Id).
        /// </summary>
        bool IsNull
        {
            // Depends only on the starting node ID, so a path with elements can still be null.
            [Description("Determines whether the current browse path is null (has a null starting node Id).")]
            get;
        }

        /// <summary>
        /// Gets the length of the OPC-UA browse path, i.e. the count of the browse path elements it consists of.
        /// </summary>
        int Length
        {
            // Equals the element count, so a path with only a starting node has length zero.
            [Description("The length of the OPC-UA browse path, i.e. the count of the browse path elements it consists of.")]
            get;
        }

        /// <summary>
        /// Determines whether the current browse path represents is empty, i.e. contains no elements.
        /// </summary>
        bool IsEmpty
        {
            // True exactly when Length is zero; GetLastElement throws InvalidOperationException in
            // that case.
            [Description("Determines whether the current browse path represents is empty, i.e. contains no elements.")]
            get;
        }

        #endregion

        /// <summary>
        /// Appends the specified browse path element to the end of the current browse path.
        /// </summary>
        /// <param name="element">Object representing the browse path element.</param>
        /// <exception cref="InvalidCastException">Browse path element cannot be obtained from <paramref name="element"/>.</exception>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidCastException))]
        [Description("Appends a browse name to the end of the current browse path.")]
        void AppendElement([NotNull] object element);

        /// <summary>
        ///	Combines the current OPC-UA browse path with a given relative browse path string.
        /// </summary>
        /// <param name="more">A relative browse path string.</param>
        /// <param name="defaultNamespaceUriString">A default namespace URI string, used whenever a browse path element provides just a partial value.</param>
        /// <exception cref="UABrowsePathFormatException">The specified browse path string is not in correct format.</exception>
        [Throws(typeof(UABrowsePathFormatException))]
        [Description("Combines the current OPC-UA browse path with a given relative browse path string.")]
        void Combine([CanBeNull] string more,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString);

        /// <summary>
        /// Appends a sequence of browse path elements to the end of the current OPC-UA browse path.
        /// </summary>
        /// <param name="more">A sequence of browse path elements representing the browse path to append. Each element
        /// must be either an <see cref="UABrowsePathElement"/> object or a <see cref="string"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">More is a null reference.</exception>
        /// <exception cref="InvalidCastException">Elements of more are neither <see cref="UABrowsePathElement"/> objects nor <see cref="string"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        [Description("Appends a sequence of browse path elements to the end of the current OPC-UA browse path.")]
        void AppendRelative([NotNull] object more);

        /// <summary>
        /// Computes an equivalent browse path whose <see cref="StartingNodeDescriptor"/> has
        /// a node Id, if possible.
        /// </summary>
        /// <returns>
        /// An equivalent browse path whose <c>StartingNodeDescriptor</c> has a node Id.
        /// </returns>
        [NotNull, MustUseReturnValue, Pure]
        [Description("Computes an equivalent browse path whose starting node descriptor has a node Id, if possible.")]
        UABrowsePath Flatten();

        /// <summary>
        /// Obtains the last browse path element of the current OPC-UA browse path.
        /// </summary>
        /// <returns>
        /// The last browse path element of the browse path.
        /// </returns>
        /// <exception cref="InvalidOperationException">The <c>Elements</c> collection is empty.</exception>
        [NotNull, Throws(typeof(InvalidOperationException))]
        [Description("Obtains the last browse path element of the current OPC-UA browse path.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        UABrowsePathElement GetLastElement();

        /// <summary>
        /// Converts a browse path to a node descriptor.
        /// </summary>
        /// <returns>UA node descriptor object.</returns>
        [NotNull, Description("Converts a browse path to a node descriptor.")]
        UANodeDescriptor ToUANodeDescriptor();

        /// <summary>
        ///	Attempts to append a relative browse path string to the current OPC-UA browse path.
        /// </summary>
        /// <param name="parsingFlags">Parsing flags.</param>
        /// <param name="more">A relative browse path string.</param>
        /// <param name="defaultNamespaceUriString">A default namespace URI string, used whenever a browse path element provides just a partial value.</param>
        /// <returns>
        /// Returns null when the append succeeded, a structured error describing
        /// the error that occurred during the parsing otherwise.
        /// </returns>
        /// <exception cref="InvalidEnumArgumentException"><paramref name="parsingFlags"/> does not specify a valid combination of <see cref="UABrowsePathParsingFlags"/> values.</exception>
        [CanBeNull, Throws(typeof(InvalidEnumArgumentException))]
        [Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        BaseLib.StringParsingError TryAppendRelative(UABrowsePathParsingFlags parsingFlags, [CanBeNull] string more,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString);

        /// <summary>
        ///	Attempts to combine the current OPC-UA browse path with a given browse path string.
        /// </summary>
        /// <param name="parsingFlags">Parsing flags.</param>
        /// <param name="more">A browse path string.</param>
        /// <param name="defaultNamespaceUriString">A default namespace URI string, used whenever a browse path element provides just a partial value.</param>
        /// <returns>
        /// Returns null when the combination succeeded, a structured error describing
        /// the error that occurred otherwise.
        /// </returns>
        /// <exception cref="InvalidEnumArgumentException"><paramref name="parsingFlags"/> does not specify a valid combination of <see cref="UABrowsePathParsingFlags"/> values.</exception>
        [CanBeNull, Throws(typeof(InvalidEnumArgumentException))]
        [Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        BaseLib.StringParsingError TryCombine(UABrowsePathParsingFlags parsingFlags, [CanBeNull] string more,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString);

        /// <summary>
        /// Formats the browse path element into a string.
        /// </summary>
        /// <param name="defaultNamespaceUriString">Default namespace URI string to be used with fields of the browse path element that don't have a namespace URI.</param>
        /// <returns>String containing the formatted browse path element.</returns>
        /// <seealso cref="UABrowsePathElement.Format"/>
        [NotNull]
        [Description("Formats the browse path element into a string.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        string Format([CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString);
    }
    #endregion
}
