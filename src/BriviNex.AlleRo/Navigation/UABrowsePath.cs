using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Navigation.Extensions;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.UA.Navigation;

/// <summary>
/// OPC-UA absolute browse path. A starting node, and sequence of browse path elements
/// that denotes a path from the starting node in the OPC-UA address space.
/// </summary>
[Serializable]
[System.ComponentModel.Description("OPC-UA absolute browse path. A starting node, " +
    "and sequence of browse path elements that denotes a path from the starting node in the OPC-UA address space.")]
[Designable]
[System.ComponentModel.DisplayName("OPC-UA Browse Path")]
[Guid("0FC7DFD3-0C59-46D2-BEDD-9514964943CF")]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UABrowsePath))]
[System.Runtime.InteropServices.ComVisible(true)]
[Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory")]
[Instances(typeof(UABrowsePath))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[TypeConverter(typeof(Implementation.UABrowsePathConverter))]
public sealed class UABrowsePath
    : Info, ComTypes._UABrowsePath
{
    // Consciously allowed duplication - to be readable by tools - DO NOT CHANGE without also changing two attributes below
    /// <summary>
    /// Default string representation of the instance (does not include all the details).
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public const string DefaultAsString = "";

    /// <summary>
    /// Default value of the <see cref="IsEmpty" /> property.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public const bool DefaultIsEmpty = true;

    /// <summary>
    /// Default value of the <see cref="IsNull" /> property.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public const bool DefaultIsNull = true;

    private UANodeDescriptor? _startingNodeDescriptor;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _constructed;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private UABrowsePathElementCollection _elements = null!;

    [NonSerialized]
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string? _lastToStringResult;

    [NonSerialized]
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private UABrowsePath? _lastToStringValue;

    /// <summary>
    /// <see cref="UABrowsePath" /> object with null properties.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    public static UABrowsePath Null { [ThrowsNothing] get => new(); }

    /// <summary>
    /// Appends a browse path element to the end of a browse path, and returns the newly created browse path.
    /// </summary>
    /// <param name="browsePath">The browse path.</param>
    /// <param name="element">The element.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static UABrowsePath operator +([NotNull] UABrowsePath browsePath, [NotNull] UABrowsePathElement element)
    {
        // Validate argument
        Always.RequiresNotNull(browsePath, nameof(browsePath));
        Always.RequiresNotNull(element, nameof(element));

        // Do it
        var result = browsePath.DeepClone();
        // The operand is deep cloned first, so the + operator never modifies either input and the
        // result shares no element instances with it.
        result.AppendElement(element);
        return result;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>True if the objects are considered equal.</returns>
    [Pure]
    [ThrowsNothing]
    public static bool operator ==(UABrowsePath? left, UABrowsePath? right) => Equals(left, right);

    /// <summary>
    /// "Not equal" operator.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>True if the objects are considered not equal.</returns>
    [Pure]
    [ThrowsNothing]
    public static bool operator !=(UABrowsePath? left, UABrowsePath? right) => !Equals(left, right);

    /// <summary>
    /// Appends a browse path element to the end of a browse path, and returns the newly created browse path.
    /// </summary>
    /// <param name="browsePath">The browse path.</param>
    /// <param name="element">The element.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static UABrowsePath Add([NotNull] UABrowsePath browsePath, [NotNull] UABrowsePathElement element)
    {
        // Validate arguments
        Always.RequiresNotNull(browsePath, nameof(browsePath));
        Always.RequiresNotNull(element, nameof(element));

        // This is the named form of the + operator, so the two must keep the same behaviour.
        return browsePath + element;
    }

    /// <summary>
    /// Form a browse path from an enumerable of browse path elements.
    /// </summary>
    /// <param name="enumerable">The enumerable.</param>
    /// <returns></returns>
    [CanBeNull, MustUseReturnValue, Pure]
    [Throws(typeof(ArgumentNullException))]
    public static UABrowsePath? FromEnumerable([ItemNotNull, CanBeNull] IEnumerable<UABrowsePathElement>? enumerable)
    {
        // Validate arguments
        Always.RequiresNullOrAllNotNull(enumerable, nameof(enumerable));

        // Do it
        if (enumerable != null)
            return new UABrowsePath(enumerable);
        // A null sequence gives a null result, not an empty path. An empty sequence gives a path
        // with no elements, starting at the Objects folder.
        return null;
    }

    /// <summary>
    /// Parses a string to obtain the corresponding <see cref="UABrowsePath" />.
    /// </summary>
    /// <param name="value">The string to parse.</param>
    /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
    /// <returns>
    /// The resulting <see cref="UABrowsePath" /> object.
    /// </returns>
    /// <seealso cref="TryParse(string,string,out BriviNex.EasyOpc.UA.Navigation.UABrowsePath)" />
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Parsing.UABrowsePathFormatException))]
    public static UABrowsePath Parse(
        string value, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(value, nameof(value));

        // Forward to the main overload
        return Parse(Null, value, defaultNamespaceUriString);
    }

    /// <summary>
    /// Parses a string to obtain the corresponding relative <see cref="UABrowsePath" />.
    /// </summary>
    /// <param name="basePath">The base path.</param>
    /// <param name="value">The string to parse.</param>
    /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
    /// <returns>
    /// The resulting <see cref="UABrowsePath" /> object.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Parsing.UABrowsePathFormatException))]
    public static UABrowsePath Parse(
        UABrowsePath basePath, string value, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(basePath, nameof(basePath));
        Always.RequiresNotNull(value, nameof(value));

        // Forward to the main overload
        return Parse(Parsing.UABrowsePathParsingFlags.ExtendedSyntax, basePath, value, defaultNamespaceUriString);
    }

    /// <summary>
    /// Parses a string to obtain the corresponding <see cref="UABrowsePath" />.
    /// </summary>
    /// <param name="parsingFlags">The parsing flags.</param>
    /// <param name="basePath">The base path.</param>
    /// <param name="value">The string to parse.</param>
    /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
    /// <returns>
    /// The resulting <see cref="UABrowsePath" /> object.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    [Throws(typeof(Parsing.UABrowsePathFormatException))]
    public static UABrowsePath Parse(
        Parsing.UABrowsePathParsingFlags parsingFlags, UABrowsePath basePath, string value, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(basePath, nameof(basePath));
        Always.RequiresNotNull(value, nameof(value));

        // Create a parser and forward to a method that does the work
        var parser = new Parsing.UABrowsePathParser(parsingFlags, basePath, defaultNamespaceUriString);
        return parser.Parse(value);
    }

    /// <summary>
    /// Attempts to parses a string to obtain the corresponding <see cref="UABrowsePath" />.
    /// </summary>
    /// <param name="value">The string to parse.</param>
    /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
    /// <param name="browsePath">The resulting <see cref="UABrowsePath"/> object.</param>
    /// <returns>
    /// Null if the string has been successfully parsed, otherwise information about the error that occurred.
    /// </returns>
    /// <seealso cref="Parse(string,string)" />
    [CanBeNull, Pure]
    [Throws(typeof(ArgumentNullException))]
    public static IStringParsingError? TryParse(string value,
        [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString, out UABrowsePath browsePath)
    {
        // Validate arguments
        Always.RequiresNotNull(value, nameof(value));

        // Forward to the main overload
        return TryParse(Null, value, defaultNamespaceUriString, out browsePath);
    }

    /// <summary>
    /// Attempts to parse a relative string to obtain the corresponding relative <see cref="UABrowsePath" />.
    /// </summary>
    /// <param name="basePath">The base path.</param>
    /// <param name="value">The string to parse.</param>
    /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
    /// <param name="browsePath">The resulting <see cref="UABrowsePath"/> object.</param>
    /// <returns>
    /// Null if the string has been successfully parsed, otherwise information about the format error that occurred.
    /// </returns>
    [CanBeNull, Pure]
    [Throws(typeof(ArgumentNullException))]
    public static IStringParsingError? TryParse(UABrowsePath basePath, string value,
        [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString, out UABrowsePath browsePath)
    {
        // Validate arguments
        Always.RequiresNotNull(basePath, nameof(basePath));
        Always.RequiresNotNull(value, nameof(value));

        // Forward to the main overload
        return TryParse(Parsing.UABrowsePathParsingFlags.ExtendedSyntax, basePath, value, defaultNamespaceUriString, out browsePath);
    }

    /// <summary>
    /// Attempts to parse a string to obtain the corresponding <see cref="UABrowsePath" />.
    /// </summary>
    /// <param name="parsingFlags">The parsing flags.</param>
    /// <param name="basePath">The base path.</param>
    /// <param name="value">The string to parse.</param>
    /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
    /// <param name="browsePath">The result is returned here.</param>
    /// <returns>Null if no error, otherwise information about the format error that occurred.</returns>
    [CanBeNull, Pure]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public static IStringParsingError? TryParse(Parsing.UABrowsePathParsingFlags parsingFlags, UABrowsePath basePath, string value,
        [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString, out UABrowsePath browsePath)
    {
        // Validate arguments
        Always.RequiresNotNull(basePath, nameof(basePath));
        Always.RequiresNotNull(value, nameof(value));

        // Create a parser and forward to a method that does the work
        var parser = new Parsing.UABrowsePathParser(parsingFlags, basePath, defaultNamespaceUriString);
        return parser.TryParse(value, out browsePath);
    }

    /// <summary>
    /// A sequence of browse path elements that form the browse path, beginning from the starting node.
    /// It may be an empty sequence.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">
    /// value is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Category("General"), System.ComponentModel.Description("A sequence of browse path elements that form the browse path, " +
         "beginning from the starting node. It may be an empty sequence."),
    DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
    System.ComponentModel.DisplayName("Elements")]
    [PropertyBehavior(true)]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    public UABrowsePathElementCollection Elements
    {
        [Pure]
        [ThrowsNothing]
        get => _elements;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresAllNotNull(value, nameof(value));
            // This repeats the all-not-null rule. A collection that holds a null element is
            // rejected with ArgumentNullException before it is stored.
            Always.Requires<ArgumentNullException>(value == null || Check.ForAll(value, element => element != null),
                nameof(value));

            // Store
            _elements = value!;
        }
    }

    /// <summary>
    /// The starting node descriptor of the browse path.
    /// </summary>
    [System.ComponentModel.Category("General"), System.ComponentModel.Description("The starting node descriptor of the browse path."),
    System.ComponentModel.DefaultValue(null),
    DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible),
    System.ComponentModel.DisplayName("Starting Node Descriptor")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory")]
    [ValidValues(typeof(UANodeDescriptor))]
    [ThrowsNothing]
    public UANodeDescriptor? StartingNodeDescriptor
    {
        [Pure]
        get => _startingNodeDescriptor;

        set => _startingNodeDescriptor = value;
    }

    /// <summary>
    /// The starting node Id of the browse path.
    /// </summary>
    [System.ComponentModel.Category("General"), System.ComponentModel.Description("The starting node Id of the browse path."),
    System.ComponentModel.DisplayName("Starting Node ID"), System.ComponentModel.Browsable(false),
    DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.Runtime.Serialization.IgnoreDataMember]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory")]
    [ValidValues(typeof(AddressSpace.UANodeId))]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    public AddressSpace.UANodeId StartingNodeId
    {
        // When there is no starting descriptor, or the descriptor has no node Id, the getter
        // returns UANodeId.Null and never returns null itself.
        [Pure]
        [ThrowsNothing]
        get => StartingNodeDescriptor?.NodeId ?? AddressSpace.UANodeId.Null;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            // A null node Id is stored as a null descriptor, so IsNull and the getter both report
            // null. Storing a descriptor that wraps a null Id would break that link.
            if (value.IsNull)
            {
                StartingNodeDescriptor = null;
            }
            else
            {
                // This uses the conversion from a node Id to a node descriptor.
                StartingNodeDescriptor = value;
            }
        }
    }

    /// <summary>
    /// Determines whether the current browse path represents is empty, i.e. contains no elements.
    /// </summary>
    [System.ComponentModel.Category("Classification"), System.ComponentModel.Description("Determines whether the current browse path represents is empty, i.e. contains no elements."),
    System.ComponentModel.DisplayName("Is Empty"), System.ComponentModel.DefaultValue(true)]
    public bool IsEmpty { [Pure, ThrowsNothing] get => Length == 0; }

    /// <summary>
    /// Determines whether the current browse path is null (has a null starting node Id).
    /// </summary>
    [System.ComponentModel.Category("Classification"), System.ComponentModel.Description("Determines whether the current browse path is null (has a null starting node Id)."),
    System.ComponentModel.DisplayName("Is Null"), System.ComponentModel.DefaultValue(true)]
    public bool IsNull { [Pure, ThrowsNothing] get => StartingNodeDescriptor is null; }

    /// <summary>
    /// The length of the OPC-UA browse path, i.e. the count of the browse path elements it consists of.
    /// </summary>
    [System.ComponentModel.Description("The length of the OPC-UA browse path, " +
         "i.e. the count of the browse path elements it consists of."),
    System.ComponentModel.DisplayName("Length"), System.ComponentModel.DefaultValue(0)]
    public int Length { [Pure, ThrowsNothing] get => Elements.Count; }

    /// <summary>
    /// Appends a browse name to the end of the current browse path.
    /// </summary>
    /// <param name="element">The name, consisting of namespace index and a string.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="element"/> is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Description("Appends a browse name to the end of the current browse path.")]
    [Throws(typeof(ArgumentNullException))]
    public void AppendElement([NotNull] UABrowsePathElement element)
    {
        // Validate arguments
        Always.RequiresNotNull(element, nameof(element));

        // Do it
        Elements.Add(element);
    }

    /// <summary>
    /// Appends a sequence of browse path elements to the end of the current OPC-UA browse path.
    /// </summary>
    /// <param name="more">The sequence of browse path elements to append.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Description("Appends a sequence of browse path elements to the end of the current OPC-UA browse path.")]
    [Throws(typeof(ArgumentNullException))]
    public void AppendRelative([NotNull] IEnumerable<UABrowsePathElement> more)
    {
        // Validate arguments
        Always.RequiresAllNotNull(more, nameof(more));

        // Do it
        Elements.AddRange(more);
    }

    /// <summary>
    /// Combines the current OPC-UA browse path with a given relative browse path string.
    /// </summary>
    /// <param name="more">The browse path to combine with.</param>
    /// <param name="defaultNamespaceUriString">The namespace string to apply if one is omitted,
    /// resulting in the "zero code" namespace according to <see cref="Parsing.UABrowsePathParser.Parse(string)" />.</param>
    /// <remarks><para>The relative browse path, or its part, must use the extended syntax.</para>
    /// <para>The current object and <paramref name="more"/> can be both valid according respective syntax,
    /// and yet can cause failure when they are combined, due to the fact that the starting node (Id or Path) can
    /// exit only once in the resulting path. For example, if the current path specifies the starting node Id
    /// "#RootFolder" and the argument specifies the starting node Path "/Objects", the operation will result
    /// in a format error.</para></remarks>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    /// <exception cref="Parsing.UABrowsePathFormatException">
    /// The browse path format is incorrect and it cannot be parsed.
    /// </exception>
    [System.ComponentModel.Description("Combines the current OPC-UA browse path with a given relative browse path string.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Parsing.UABrowsePathFormatException))]
    // ReSharper disable once InconsistentNaming
    public void Combine([NotNull] string more, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(more, nameof(more));

        // Do it
        Parsing.UABrowsePathParser.CheckFormatError(TryCombine(more, defaultNamespaceUriString), more);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
    [Pure]
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        // A null object is never equal to an instance.
        if (obj == null)
            return false;

        // Checking for the same instance first avoids comparing the elements one by one.
        if (ReferenceEquals(this, obj))
            return true;

        // An exact type match is required. The class is sealed, so this only rejects other types.
        if (obj.GetType() != GetType())
            return false;

        return Equals((UABrowsePath)obj);
    }

    /// <summary>
    /// Determines whether the specified browse path is equal to the current object.
    /// </summary>
    /// <param name="other">The browse path to compare with the current object.</param>
    /// <returns>True if the specified browse path is equal to the current object; otherwise, false.</returns>
    [Pure, MustUseReturnValue]
    [ThrowsNothing]
    public bool Equals([CanBeNull] UABrowsePath? other)
    {
        // A null path is never equal to an instance, although the == operator treats two nulls as
        // equal.
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Elements are compared in order, so two paths with the same elements in a different order
        // are not equal. The starting node descriptors are compared with ==, which allows both to
        // be null.
        return StartingNodeDescriptor == other.StartingNodeDescriptor && Elements.SequenceEqual(other.Elements);
    }

    /// <summary>
    /// Computes an equivalent browse path whose starting node descriptor has a node Id, if possible.
    /// </summary>
    [System.ComponentModel.Description("Computes an equivalent browse path whose starting node descriptor has a node Id, if possible.")]
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    // ReSharper disable once InconsistentNaming
    public UABrowsePath Flatten()
    {
        // If this is a relative path, there is nothing to do
        if (StartingNodeDescriptor == null)
            return this;

        // If this path has a node Id, there is nothing to flatten
        if (StartingNodeDescriptor.HasNodeId)
            return this;

        // Clone the starting Node Id browse path and join it with the elements of this one
        var result = new UABrowsePath(StartingNodeDescriptor.BrowsePath!.Flatten());
        // The elements of this path go after the flattened elements of the starting node's own
        // path. For example, a start path with 2 elements followed by 3 elements here gives a path
        // with 5 elements, starting from the node that has an Id.
        result.AppendRelative(Elements);
        return result;
    }

    /// <summary>
    /// Obtains the last browse path element of the current OPC-UA browse path.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// The object is currently empty.
    /// </exception>
    [System.ComponentModel.Description("Obtains the last browse path element of the current OPC-UA browse path.")]
    [Throws(typeof(InvalidOperationException))]
    public UABrowsePathElement GetLastElement()
    {
        // Validate state
        Always.RequiresState(!IsEmpty, "The OPC-UA browse path must not be empty.");
        // This second check applies to the collection directly, so that Last() below cannot throw
        // on an empty sequence.
        Always.RequiresState(Elements.Any());

        // OK, return it
        return Elements.Last();
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    [Pure]
    [ThrowsNothing]
    public override int GetHashCode() =>
        (StartingNodeDescriptor?.GetHashCode() ?? 0) ^
        Elements.HashCodeOfElements() ^
        0;

    /// <summary>
    /// Converts a browse path to a node descriptor.
    /// </summary>
    [System.ComponentModel.Description("Converts a browse path to a node descriptor.")]
    [ThrowsNothing]
    public UANodeDescriptor ToUANodeDescriptor() => new(this);

    /// <summary>
    /// Obtains a <see cref="string"/> that represents the current object.
    /// </summary>
    /// <returns>
    /// A <see cref="string"/> that represents the current <see cref="object"/>.
    /// </returns>
    [NotNull]
    [Pure]
    [ThrowsNothing]
    public override string ToString()
    {
        // Maintain last conversion result in a member variable to improve performance.
        if (Equals(this, _lastToStringValue))
        {
            // Use the value from previous conversion operation
            return _lastToStringResult!;
        }

        // Calculate the conversion result
        string result = InternalToString();

        // Store it
        _lastToStringValue = DeepClone();
        // The cache holds a deep clone rather than this instance, so later changes to Elements or
        // StartingNodeDescriptor make the Equals check above fail and force a fresh conversion.
        // Caching a reference to this instance would always compare equal and return stale text.
        _lastToStringResult = result;

        return result;
    }

    /// <summary>
    /// Attempts to append a relative browse path string to the current OPC-UA browse path.
    /// </summary>
    /// <param name="more">The browse path to combine with.</param>
    /// <param name="defaultNamespaceUriString">The namespace string to apply if one is omitted,
    /// resulting in the "zero code" namespace according to <see cref="Parsing.UABrowsePathParser.Parse(string)" />.</param>
    /// <returns>
    /// Null if no error, otherwise information about the first error that occurred.
    /// </returns>
    /// <remarks>The relative browse path, or its part, must use the extended syntax.</remarks>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public IStringParsingError? TryAppendRelative([NotNull] string more, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(more, nameof(more));

        // Forward to the main overload
        return TryAppendRelative(Parsing.UABrowsePathParsingFlags.ExtendedSyntax, more, defaultNamespaceUriString);
    }

    /// <summary>
    /// Attempts to append a relative browse path string to the current OPC-UA browse path.
    /// </summary>
    /// <param name="parsingFlags">The parsing flags.</param>
    /// <param name="more">The browse path to combine with.</param>
    /// <param name="defaultNamespaceUriString">The namespace string to apply if one is omitted,
    /// resulting in the "zero code" namespace according to <see cref="Parsing.UABrowsePathParser.Parse(string)" />.</param>
    /// <returns>
    /// Null if no error occurred, otherwise information about the first format error that occurred.
    /// </returns>
    /// <exception cref="InvalidEnumArgumentException">
    /// <paramref name="parsingFlags"/> does not represent a valid combination of <see cref="Parsing.UABrowsePathParsingFlags" /> values.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public IStringParsingError? TryAppendRelative(Parsing.UABrowsePathParsingFlags parsingFlags,
        [NotNull] string more, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(more, nameof(more));

        // Create a parser and forward to a parser method that does the work
        var parser = new Parsing.UABrowsePathParser(parsingFlags, defaultNamespaceUriString);
        // An absolute string would replace the starting node, which appending must not do, so it
        // is rejected before any parsing of elements.
        if (parser.IsAbsolute(more))
            return Parsing.UABrowsePathParserUtilities.CreateError(Parsing.UABrowsePathFormatErrorCode.NotRelative);

        // Use a temporary elements collection
        UABrowsePathElementCollection tempElements = new(Elements);
        // Parsing happens into a copy of the current elements, so a parse error part way through
        // leaves this path unchanged. Only a full success replaces the contents.
        var error = parser.TryParseRelative(more, tempElements);
        if (error != null)
            return error;

        // If an error did not occur, store the relative portion
        Elements.Clear();
        // The existing collection instance is cleared and refilled, not replaced, so anyone
        // holding a reference to Elements sees the new contents.
        Elements.AddRange(tempElements);
        return null;
    }

    /// <summary>
    /// Attempts to combine the current OPC-UA browse path with a given browse path string.
    /// </summary>
    /// <param name="more">The browse path to combine with.</param>
    /// <param name="defaultNamespaceUriString">The namespace string to apply if one is omitted,
    /// resulting in the "zero code" namespace according to <see cref="Parsing.UABrowsePathParser.Parse(string)" />.</param>
    /// <returns>
    /// Null if no error occurred, otherwise information about the first error that occurred.
    /// </returns>
    /// <remarks><para>The relative browse path, or its part, must use the extended syntax.</para>
    /// <para>The current object and <paramref name="more"/> can be both valid according respective syntax,
    /// and yet can cause failure when they are combined, due to the fact that the starting node (Id or Path) can
    /// exit only once in the resulting path. For example, if the current path specifies the starting node Id
    /// "#RootFolder" and the argument specifies the starting node Path "/Objects", the operation will result
    /// in a format error.</para></remarks>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    // ReSharper disable once InconsistentNaming
    public IStringParsingError? TryCombine([NotNull] string more,
        [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(more, nameof(more));

        // Forward to inner method
        return TryCombine(Parsing.UABrowsePathParsingFlags.ExtendedSyntax, more, defaultNamespaceUriString);
    }

    /// <summary>
    /// Attempts to combine the current OPC-UA browse path with a given browse path string.
    /// </summary>
    /// <param name="parsingFlags">The parsing flags.</param>
    /// <param name="more">The browse path to combine with.</param>
    /// <param name="defaultNamespaceUriString">The namespace string to apply if one is omitted,
    /// resulting in the "zero code" namespace according to <see cref="Parsing.UABrowsePathParser.Parse(string)" />.</param>
    /// <returns>Null if no error occurred, otherwise information about the first error that occurred.</returns>
    /// <exception cref="InvalidEnumArgumentException">
    /// <paramref name="parsingFlags"/> does not represent a valid combination of <see cref="Parsing.UABrowsePathParsingFlags" /> values.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    [System.ComponentModel.Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    // ReSharper disable once InconsistentNaming
    public IStringParsingError? TryCombine(Parsing.UABrowsePathParsingFlags parsingFlags, [NotNull] string more,
        [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString)
    {
        // Validate arguments
        Always.RequiresNotNull(more, nameof(more));

        // Create a parser and forward to a method that does the work
        var parser = new Parsing.UABrowsePathParser(parsingFlags, this, defaultNamespaceUriString);

        // If the result forms an absolute path, copy the absolute portion
        var error = parser.TryParse(more, out var temp);
        // On error, this path keeps its previous starting node and elements, because nothing has
        // been assigned yet.
        if (error != null)
            return error;

        // If an error did not occur, store the absolute portion
        StartingNodeDescriptor = temp.StartingNodeDescriptor;
        Elements.Clear();
        // The starting node and the elements are both taken from the parsed result. The parser was
        // created with this path as its base, so a relative string yields the current start plus
        // the extra elements, and an absolute string replaces both.
        Elements.AddRange(temp.Elements);
        return null;
    }

    /// <summary>
    /// Creates a shallow copy of the current <see cref="object"/>.
    /// </summary>
    /// <returns>
    /// A shallow copy of the current <see cref="object"/>.
    /// </returns>
    [ThrowsNothing]
    public override object Clone() => DeepClone();

    #region Private members

    /// <summary>
    /// Creates a new <see cref="UABrowsePath" /> instance, configuring the properties.
    /// </summary>
    [ThrowsNothing]
    public UABrowsePath()
    {
        // Elements is never null after any constructor runs, which is the invariant that
        // ObjectInvariant states.
        ResetElements();
        _constructed = true;
    }

    /// <summary>
    /// Creates a new <see cref="UABrowsePath" /> instance as a copy of given instance.
    /// </summary>
    [SuppressMessage("csharpsquid", "S3442:Downcasting to inherited type should be avoided",
        Justification = "This is how cloning is typically done, there is no way around.")]
    [Throws(typeof(ArgumentNullException))]
    public UABrowsePath([NotNull] UABrowsePath browsePath)
        : this(ObjectUtilities.NullOrClone(Always.PassThroughNonNull(browsePath, nameof(browsePath)).StartingNodeDescriptor))
    {
        // Do it
        Elements.AddRange(browsePath.Elements.Select(element => new UABrowsePathElement(element)));
        // The string cache is copied along with the data. The cached value is compared by Equals,
        // so it stays valid for the copy as long as the copy is not modified.
        _lastToStringResult = browsePath._lastToStringResult;
        _lastToStringValue = browsePath._lastToStringValue;
    }

    /// <summary>
    /// Creates a new <see cref="UABrowsePath" /> instance, configuring the properties.
    /// </summary>
    [ThrowsNothing]
    public UABrowsePath([CanBeNull] UANodeDescriptor? startingNodeDescriptor)
    {
        // The element collection has to exist before StartingNodeDescriptor is set and before the
        // chained constructors add their elements.
        ResetElements();
        StartingNodeDescriptor = startingNodeDescriptor;
        _constructed = true;
    }

    /// <summary>
    /// Creates a new <see cref="UABrowsePath" /> instance, configuring the properties.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="startingNodeDescriptor" /> is null.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="elements" /> is null or contains a null.
    /// </exception>
    [SuppressMessage("", "CPR0002:Body of a non-abstract public constructor should contain either a call to another constructor, or a call to a different method, that fully initializes this instance.",
        Justification = "No way to avoid this.")]
    [Throws(typeof(ArgumentNullException))]
    public UABrowsePath([NotNull] UANodeDescriptor startingNodeDescriptor, [NotNull] IEnumerable<UABrowsePathElement> elements)
        : this(Always.PassThroughNonNull(startingNodeDescriptor, nameof(startingNodeDescriptor)))
    {
        // Validate arguments

        Always.RequiresNotNull(startingNodeDescriptor, nameof(startingNodeDescriptor));
        // If the path is built through the elements-only constructor, a missing starting node
        // defaults to the Objects folder.
        Always.RequiresNotNull(elements, nameof(elements));
        // Make a materialized copy of the parameter collection, to prevent possibility of multiple material copies (if passed enumerable is not collection)
        var elementsCopy = ((elements as IList<UABrowsePathElement>) ?? elements.ToList());
        Always.RequiresAllNotNull(elementsCopy, nameof(elements));

        // Do it
        Elements.AddRange(elementsCopy);
    }

    /// <summary>
    /// Creates a new <see cref="UABrowsePath"/> instance, configuring the properties.
    /// </summary>
    /// <param name="startingNodeId">The starting node Id.</param>
    /// <param name="elementArray">An array of elements.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="startingNodeId" /> is null.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="elementArray" /> is null or contains a null.
    /// </exception>
    [SuppressMessage("", "CPR0002:Body of a non-abstract public constructor should contain either a call to another constructor, or a call to a different method, that fully initializes this instance.",
        Justification = "No way to avoid this.")]
    [Throws(typeof(ArgumentNullException))]
    public UABrowsePath([NotNull] AddressSpace.UANodeId startingNodeId, [ItemNotNull, NotNull] UABrowsePathElement[] elementArray)
        : this((UANodeDescriptor)Always.PassThroughNonNull(startingNodeId, nameof(startingNodeId)))
    {
        // Validate arguments
        Always.RequiresNotNull(startingNodeId, nameof(startingNodeId));
        Always.RequiresAllNotNull(elementArray, nameof(elementArray));

        // Do it
        Elements.AddRange(elementArray);
    }

    /// <summary>
    /// Creates a new <see cref="UABrowsePath" /> instance, configuring the properties.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="elements" /> is null or contains a null.
    /// </exception>
    [SuppressMessage("", "CPR0002:Body of a non-abstract public constructor should contain either a call to another constructor, or a call to a different method, that fully initializes this instance.",
        Justification = "No way to avoid this.")]
    [Throws(typeof(ArgumentNullException))]
    public UABrowsePath([NotNull] IEnumerable<UABrowsePathElement> elements) : this(new UANodeDescriptor(AddressSpace.Standard.UAObjectIds.ObjectsFolder),
        Always.PassThroughAllNonNull(elements, nameof(elements)))
    {
    }

    /// <summary>
    /// Creates a new <see cref="UABrowsePath"/> instance, configuring the properties from serialization stream.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info" /> is null.
    /// </exception>
    /// <exception cref="SerializationException">
    /// Error occurred when attempting to retrieve the <paramref name="info"/> information.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private UABrowsePath([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Binary deserialization bypasses the constructors, so the element collection is set here
        // directly. The _constructed flag is set afterwards, in OnDeserializedMethod.
        _elements = info.GetObjectNotNull<UABrowsePathElementCollection>("Elements");
        // The starting descriptor may be absent or null in the stream, which gives a relative
        // path.
        StartingNodeDescriptor = info.GetObject<UANodeDescriptor>("StartingNodeDescriptor");
    }

    /// <summary>
    /// Populates a serialization info with the data needed to serialize this object.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    [SuppressMessage("csharpsquid", "S3442:Downcasting to inherited type should be avoided",
        Justification = "This is how cloning is typically done, there is no way around.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Validate arguments
        Always.RequiresNotNull(info, nameof(info));

        // Call the inherited method
        base.GetObjectData(info, context);

        // Write serialization information
        info.AddValue("Elements", Elements);
        // The key names must match the keys read by the deserialization constructor.
        info.AddValue("StartingNodeDescriptor", StartingNodeDescriptor);
    }

    /// <summary>
    /// This is the COM display text, and it reuses the cached ToString result.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    // ReSharper disable once InconsistentNaming
    string ComTypes._UABrowsePath.DisplayString => ToString();

    /// <summary>
    /// Appends a browse name to the end of the current browse path.
    /// </summary>
    /// <param name="element">The name, consisting of namespace index and a string.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="element"/> is <b>null</b>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    void ComTypes._UABrowsePath.AppendElement(object element)
    {
        // Validate arguments
        Always.RequiresNotNull(element, nameof(element));

        // Do it
        AppendElement((UABrowsePathElement)element);
    }

    /// <summary>
    /// Appends a sequence of browse path elements to the end of the current OPC-UA browse path.
    /// </summary>
    /// <param name="more">The sequence of browse path elements to append.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="more"/> is <b>null</b>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    void ComTypes._UABrowsePath.AppendRelative(object more)
    {
        // Validate arguments
        Always.RequiresNotNull(more, nameof(more));
        // A COM caller must pass an element collection. Any other object type throws
        // InvalidCastException here.
        var coreArg = (UABrowsePathElementCollection)more;
        Always.RequiresAllNotNull(coreArg, nameof(more));

        // Do it
        AppendRelative(coreArg);
    }

    /// <summary>
    /// <see cref="Combine(string,string)" />
    /// </summary>
    [SuppressMessage("Design", "CA1303:Do not pass literals as localized parameters")]
    [Throws(typeof(Parsing.UABrowsePathFormatException))]
    void ComTypes._UABrowsePath.Combine(string? more,
        [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString) =>
        // According to Guideline:
        //
        // At the COM interface, where a string can be NULL, and where NULL and empty string have different
        // semantics, pass it to the method as is. Do not convert NULL to String.Empty.
        //
        // However, in the case of Combine(), the semantics are basically the same, therefore we do convert
        // NULL to Empty. This facilitates scripted usage.
        Combine(more ?? "", defaultNamespaceUriString);

    /// <summary>
    /// <see cref="Extensions.UABrowsePathExtension.Format(UABrowsePath, string?)" />
    /// </summary>
    string ComTypes._UABrowsePath.Format([ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString) =>
        // Forward to extension method
        this.Format(defaultNamespaceUriString);

    /// <summary>
    /// <see cref="TryAppendRelative(Parsing.UABrowsePathParsingFlags,string,string?)" />
    /// </summary>
    [Throws(typeof(InvalidEnumArgumentException))]
    StringParsingError? ComTypes._UABrowsePath.TryAppendRelative(Parsing.UABrowsePathParsingFlags parsingFlags,
        string? more, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString) =>
        // According to Guideline:
        //
        // At the COM interface, where a string can be NULL, and where NULL and empty string have different
        // semantics, pass it to the method as is. Do not convert NULL to String.Empty.
        //
        // However, in the case of TryAppend, the semantics are basically the same, therefore we do convert
        // NULL to Empty. This facilitates scripted usage.
        //
        // Forward to inner method
        (StringParsingError?)TryAppendRelative(parsingFlags, more ?? "", defaultNamespaceUriString);

    /// <summary>
    /// <see cref="TryCombine(Parsing.UABrowsePathParsingFlags,string,string?)" />
    /// </summary>
    [Throws(typeof(InvalidEnumArgumentException))]
    StringParsingError? ComTypes._UABrowsePath.TryCombine(Parsing.UABrowsePathParsingFlags parsingFlags,
        string? more, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString) =>
        // According to Guideline:
        //
        // At the COM interface, where a string can be NULL, and where NULL and empty string have different
        // semantics, pass it to the method as is. Do not convert NULL to String.Empty.
        //
        // However, in the case of TryCombine, the semantics are basically the same, therefore we do convert
        // NULL to Empty. This facilitates scripted usage.
        //
        // Forward to inner method
        (StringParsingError?)TryCombine(parsingFlags, more ?? "", defaultNamespaceUriString);

    /// <summary>
    /// Read XML element body. This should read both attributes and element content, if any.
    /// Reader is positioned just before the end of the element.
    /// </summary>
    [SuppressMessage("csharpsquid", "S3442:Downcasting to inherited type should be avoided",
        Justification = "This is how xml serialization is done.")]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(System.Xml.XmlException))]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        // Call inherited method
        base.ReadXmlElement(reader);

        // Deserialize what we need
        StartingNodeDescriptor = reader.DeserializeIfPresent<UANodeDescriptor>("StartingNodeDescriptor", XmlNs);
        // A missing Elements entry becomes an empty collection, which matches the writer leaving
        // the entry out when the path has no elements.
        Elements = reader.DeserializeWithDefault("Elements", XmlNs, new UABrowsePathElementCollection());

        // Ignore other elements
    }

    /// <summary>
    /// Write XML element body. This should write both attributes and element content, if any.
    /// </summary>
    [SuppressMessage("csharpsquid", "S3442:Downcasting to inherited type should be avoided",
        Justification = "This is how xml serialization is done.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        // Call inherited method
        base.WriteXmlElement(writer);

        // Write elements that need to be serialized
        writer.SerializeIfNotNull("StartingNodeDescriptor", XmlNs, StartingNodeDescriptor);
        // An empty element collection is not written. The reader restores it as an empty
        // collection.
        if (ShouldSerializeElements())
            writer.Serialize("Elements", XmlNs, Elements);
    }

    /// <summary>
    /// Determines whether the object should be shown, i.e. whether it is not null.
    /// </summary>
    [ThrowsNothing]
    internal bool ShouldShow() => !IsNull;

    /// <summary>
    /// Obtains an XML namespace to which this object belongs.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
#pragma warning disable CA1822 // Mark members as static
    private string XmlNs { [ThrowsNothing] get => ObjectUtilities.DataContractStaticNamespace(this); }
#pragma warning restore CA1822 // Mark members as static

    /// <summary>
    /// Obtains a deep clone of this object.
    /// </summary>
    [SuppressMessage("csharpsquid", "S3442:Downcasting to inherited type should be avoided",
        Justification = "This is exactly how cloning is done.")]
    [NotNull]
    [ThrowsNothing]
    private UABrowsePath DeepClone() => new(this);

    /// <summary>
    /// <see cref="ToString()" />.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private string InternalToString()
    {
        // Determine the namespace URI string that might be applied by default
        string? defaultNamespaceUriString = null;
        if (!IsEmpty)
        {
            // Elements[0] exists because the path is not empty. The first element's namespace
            // becomes the default for formatting, so that namespace can be left out of the text
            // for every element that shares it.
            defaultNamespaceUriString = Elements[0].TargetName!.NamespaceUriString;
        }

        // Do the actual conversion
        return this.Format(defaultNamespaceUriString);
    }

    /// <summary>
    /// ObjectInvariant method required by Spec#.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode", Justification = "Object invariant.")]
    [System.Diagnostics.Contracts.ContractInvariantMethod,
    UsedImplicitly,
    ThrowsNothing]
    private void ObjectInvariant()
    {
#pragma warning disable S2583 // Conditionally executed code should be reachable
        System.Diagnostics.Contracts.Contract.Invariant(Elements != null);
#pragma warning restore S2583 // Conditionally executed code should be reachable
    }

    /// <summary>
    /// Called when deserialization has taken place.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized,
    ThrowsNothing]
#pragma warning disable IDE0060 // Remove unused parameter
    private void OnDeserializedMethod(StreamingContext context) => _constructed = true;
#pragma warning restore IDE0060 // Remove unused parameter

    /// <summary>
    /// Resets the Elements property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetElements() => Elements = new UABrowsePathElementCollection();

    /// <summary>
    /// ShouldSerialize method for the Elements property.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeElements() => Elements.Count != 0;

    /// <summary>
    /// Resets the StartingNodeId property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetStartingNodeId() => StartingNodeId = AddressSpace.UANodeId.Null;

    /// <summary>
    /// ShouldSerialize method for the StartingNodeId property.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeStartingNodeId() => StartingNodeId != AddressSpace.UANodeId.Null;

    /// <summary>
    /// Obtains the type of the current instance.
    /// </summary>
    Type ComTypes._UABrowsePath.GetType() => base.GetType();

    #endregion

}
