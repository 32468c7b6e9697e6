using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace.Implementation;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.AddressSpace.Internal;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing.Implementation;
using BriviNex.EasyOpc.UA.Internal.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.ValueDomains;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Stores an identifier for a node in a server's address space, together with a complete namespace URI.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UANodeId))]
    [ComVisible(true)]
    [Description("Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
    [DisplayName("OPC-UA Node ID")]
    [Designable]
    [ExceptionContractAnnotation(true)]
    [Guid("6764BAF9-CA48-42E5-8485-09321CD6A01C")]
    [Instances(typeof(UANodeId))]
    [Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(UANodeIdConverter))]
    public sealed class UANodeId :
        UANamespaceQualified,
        _UANodeId,
        IComparable,
        IComparable<UANodeId>,
        INotifyPropertyChanged,
        IStandardNamed,
        IStringListSerializable,
        IUANodeId
    {
        #region Declarations

        /// <summary>
        /// The default value of the <see cref="UANodeId.AsString"/>
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// The default value of the <see cref="UANodeId.ExpandedText"/>.
        /// </summary>
        public const string DefaultExpandedText = "";

        /// <summary>
        /// The default value of the <see cref="UANodeId.Identifier"/>.
        /// </summary>
        public const object DefaultIdentifier = null;

        /// <summary>
        /// The default value of the <see cref="UANodeId.IsNull"/>.
        /// </summary>
        public const bool DefaultIsNull = true;

        /// <summary>
        /// The default value of the <see cref="UANodeId.NodeIdType"/>.
        /// </summary>
        public const UANodeIdType DefaultNodeIdType = UANodeIdType.None;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly UANodeIdParser Parser = new UANodeIdParser((string)null);

        /// <summary>
        /// Defines how strings are compared.
        /// </summary>
        /// <remarks>
        /// From the UA specification Part 3, 8.2.2, NodeIds are only case-sensitive if the IdentifierType is a String.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly StringComparer StringComparer = StringComparer.Create(CultureInfo.InvariantCulture, false);

        /// <summary>
        /// Parser for UaExpert format.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static readonly UAExpertUANodeIdParser UAExpertParser = new UAExpertUANodeIdParser();

        #region Private Fields

        /// <summary>
        /// Holds the <see cref="ExpandedText"/>.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _expandedText;

        /// <summary>
        /// Holds the <see cref="Identifier"/>.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _identifier;

        /// <summary>
        /// Holds the value of the cached results of the last <see cref="ToString()"/> call.
        /// </summary>
        [NonSerialized]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _lastToStringResult;

        /// <summary>
        /// Holds the value of the cached results of the last <see cref="ToString()"/>.
        /// </summary>
        [NonSerialized]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeId _lastToStringValue;

        /// <summary>
        /// Holds the <see cref="NodeIdType"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeIdType _nodeIdType;

        #endregion

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class, representing a null node ID.
        /// </summary>
        [ThrowsNothing]
        public UANodeId() : base(0, "")
        {
            _nodeIdType = UANodeIdType.None;
            _identifier = null;
            _expandedText = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class with a namespace index and an identifier.
        /// </summary>
        /// <param name="namespaceIndex">The namespace index.</param>
        /// <param name="identifier">The identifier.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UANodeId(
            [ValueLimits(0, 65535)] int namespaceIndex,
            [CanBeNull] object identifier)
            : this(namespaceIndex, "", identifier)
        {
            // Repeats checks already made by the chained constructor, so both run.
            Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex), nameof(namespaceIndex));
            Always.Requires(IsValidIdentifier(identifier), "The identifier part of OPC-UA node Id is invalid.");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class with a namespace index, a namespace URI string,
        /// and an identifier.
        /// </summary>
        /// <param name="namespaceIndex">The namespace index.</param>
        /// <param name="namespaceUriString">The namespace URI string.</param>
        /// <param name="identifier">The identifier.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UANodeId(
            [ValueLimits(0, 65535)] int namespaceIndex,
            [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString,
            [CanBeNull] object identifier)
            : base(namespaceIndex, Always.PassThroughNonNull(namespaceUriString, nameof(namespaceUriString)))
        {
            Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex), nameof(namespaceIndex));
            Always.Requires(IsValidIdentifier(identifier), "The identifier part of OPC-UA node Id is invalid.");

            // Goes through the setter so the identifier is normalised and the text is invalidated.
            Identifier = identifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class from its expanded text.
        /// </summary>
        /// <param name="nodeIdExpandedText">The expanded text of the node ID.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UANodeId(
            [NotNull, ValueDomain(typeof(UANodeIdExpandedTextValueDomain))] string nodeIdExpandedText)
            : this()
        {
            Always.RequiresNotNull(nodeIdExpandedText, nameof(nodeIdExpandedText));

            ExpandedText = nodeIdExpandedText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class with a namespace URI string and an identifier.
        /// </summary>
        /// <param name="namespaceUriString">The namespace URI string.</param>
        /// <param name="identifier">The identifier.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UANodeId(
            [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString,
            [CanBeNull] object identifier)
            : base(0, Always.PassThroughNonNull(namespaceUriString, nameof(namespaceUriString)))
        {
            Always.Requires(IsValidIdentifier(identifier), "The identifier part of OPC-UA node Id is invalid.");

            Identifier = identifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class from the node ID of a node element.
        /// </summary>
        /// <param name="nodeElement">The node element.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UANodeId([NotNull] IUANodeElement nodeElement)
            : this(Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).NodeId)
        {
            // Runs after the chained constructor has already used NodeId. A null NodeId fails
            // there first.
            Always.RequiresNotNull(nodeElement.NodeId, "nodeElement.NodeId");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class as a deep copy of another node ID.
        /// </summary>
        /// <param name="nodeId">The node ID to copy.</param>
        [Throws(typeof(ArgumentNullException))]
        public UANodeId([NotNull] UANodeId nodeId)
            : base((UANamespaceQualified) Always.PassThroughNonNull(nodeId, nameof(nodeId)))
        {
            // Byte arrays are cloned, so the copy does not share an opaque identifier with the
            // source.
            Identifier = CloneIdentifier(nodeId.Identifier);
            // The ToString cache is shared with the copy. This holds because the copy has the same
            // value that the cache was keyed on.
            _lastToStringResult = nodeId._lastToStringResult;
            _lastToStringValue = nodeId._lastToStringValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeId"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UANodeId([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            _nodeIdType = info.GetObject<UANodeIdType>("NodeIdType");
            _identifier = info.GetObject("Identifier");
            // The text is rebuilt eagerly because _expandedText is not assigned anywhere else in
            // this constructor.
            UpdateExpandedText();
        }

        #endregion

        /// <summary>
        /// <see cref="UANodeId"/> instance representing a <c>null</c> value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UANodeId Null
        {
            [ThrowsNothing]
            get { return new UANodeId(); }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="nodeId1">First node id.</param>
        /// <param name="nodeId2">Second node id.</param>
        /// <returns>True if the operands are equal.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANodeId nodeId1, [CanBeNull] UANodeId nodeId2)
        {
            if (ReferenceEquals(nodeId1, nodeId2))
                return true;
            if (nodeId1 is null || nodeId2 is null)
                return false;
            return nodeId1.Equals(nodeId2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="nodeId1">First node id.</param>
        /// <param name="nodeId2">Second node id.</param>
        /// <returns>True if the operands are not equal.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANodeId nodeId1, [CanBeNull] UANodeId nodeId2)
        {
            return !(nodeId1 == nodeId2);
        }

        /// <summary>
        /// Less-than operator.
        /// </summary>
        /// <param name="value1">First value.</param>
        /// <param name="value2">Second value.</param>
        /// <returns>True if the first value is less than the second one.</returns>
        [ThrowsNothing]
        public static bool operator <([CanBeNull] UANodeId value1, [CanBeNull] UANodeId value2)
        {
            if (ReferenceEquals(value1, value2))
                return false;
            // A null on the left sorts before any non-null value.
            if (value1 == null)
                return true;
            return value1.CompareTo(value2) < 0;
        }

        /// <summary>
        /// Greater-than operator.
        /// </summary>
        /// <param name="value1">First value.</param>
        /// <param name="value2">Second value.</param>
        /// <returns>True if the first value is greater than the second one.</returns>
        [ThrowsNothing]
        public static bool operator >([CanBeNull] UANodeId value1, [CanBeNull] UANodeId value2)
        {
            if (ReferenceEquals(value1, value2))
                return false;
            // A null on the left is never greater.
            if (value1 == null)
                return false;
            return value1.CompareTo(value2) > 0;
        }

        /// <summary>
        /// Addition operator, concatenating a node ID with a <see cref="UABrowsePathElement"/>.
        /// </summary>
        /// <param name="nodeId">The left operand.</param>
        /// <param name="browsePathElement">The right operand.</param>
        /// <returns>
        /// An object representing the concatenation of the relative path and another path.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public static UABrowsePath operator +(
            [NotNull] UANodeId nodeId,
            [NotNull] UABrowsePathElement browsePathElement)
        {
            Always.RequiresNotNull(nodeId, nameof(nodeId));
            Always.RequiresNotNull(browsePathElement, nameof(browsePathElement));

            return nodeId.ToBrowsePath() + browsePathElement;
        }

        /// <summary>
        /// Explicitly converts the node ID to a <see cref="UABuiltInType"/>.
        /// </summary>
        /// <param name="nodeId">An originating <see cref="UANodeId" /> instance.</param>
        /// <returns>
        /// The <see cref="UABuiltInType"/> that represents <paramref name="nodeId"/>.
        /// Returns <see cref="UABuiltInType.ExtensionObject"/> for node IDs messages that are not equivalent to any
        /// of the <see cref="UABuiltInType"/> values.
        /// </returns>
        [ThrowsNothing]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Converting null value returns UABuiltInType.Null.")]
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static explicit operator UABuiltInType([CanBeNull] UANodeId nodeId)
        {
            // A null node ID converts to UABuiltInType.Null.
            return nodeId?.ToUABuiltInType() ?? UABuiltInType.Null;
        }

        /// <summary>
        /// Implicitly converts the node ID to a string.
        /// </summary>
        /// <param name="nodeId">An originating <see cref="UANodeId" /> instance.</param>
        /// <returns>
        /// The <see cref="string"/> that represents <paramref name="nodeId"/>.
        /// Returns <see cref="string.Empty"/>string for a null input argument.</returns>
        [NotNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        [ThrowsNothing]
        public static implicit operator string([CanBeNull] UANodeId nodeId)
        {
            if (nodeId != null)
                return nodeId.ExpandedText;

            return "";
        }

        /// <summary>
        /// Implicitly converts a string to a node ID.
        /// </summary>
        /// <param name="expandedText">An originating string.</param>
        /// <returns>
        /// The <see cref="UANodeId"/> that represents <paramref name="expandedText"/>.
        /// Returns <see cref="UANodeId.Null"/> for a null input argument.</returns>
        [NotNull]
        [SuppressMessage("ReSharper", "ConvertIfStatementToNullCoalescingExpression")]
        [ThrowsNothing]
        public static implicit operator UANodeId([CanBeNull] string expandedText)
        {
            // A null string becomes the null node ID, not a null reference.
            return new UANodeId(expandedText ?? "");
        }

        /// <summary>
        /// Implicitly converts a <see cref="UABuiltInType"/> to a node ID.
        /// </summary>
        /// <param name="builtInType">An originating object.</param>
        /// <returns>
        /// The <see cref="UANodeId"/>.
        /// </returns>
        [NotNull]
        [Throws(typeof(InvalidEnumArgumentException))]
        public static implicit operator UANodeId(UABuiltInType builtInType)
        {
            return FromUABuiltInType(builtInType);
        }

        /// <summary>
        /// Explicitly converts a <see cref="UANodeDescriptor"/> to a <see cref="UANodeId"/>.
        /// </summary>
        /// <param name="nodeDescriptor">An originating <see cref="UANodeDescriptor" /> instance.</param>
        /// <returns>
        /// The <see cref="UANodeId"/> that represents node descriptor contained in <paramref name="nodeDescriptor"/>.
        /// Returns <c>null</c> for a null input argument.
        /// </returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static explicit operator UANodeId([CanBeNull] UANodeDescriptor nodeDescriptor)
        {
            return FromUANodeDescriptor(nodeDescriptor);
        }

        /// <summary>
        /// Adds a <see cref="UABrowsePathElement"/> to a <see cref="UANodeId"/>, creating a <see cref="UABrowsePath"/>.
        /// </summary>
        /// <param name="nodeId">The left operand.</param>
        /// <param name="browsePathElement">The right operand.</param>
        /// <returns>
        /// An object representing the concatenation of a node ID with another relative path element.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public static UABrowsePath Add([NotNull] UANodeId nodeId, [NotNull] UABrowsePathElement browsePathElement)
        {
            Always.RequiresNotNull(nodeId, nameof(nodeId));
            Always.RequiresNotNull(browsePathElement, nameof(browsePathElement));

            return nodeId + browsePathElement;
        }

        /// <summary>
        /// Gets a deep clone of an identifier value.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <exception cref="ArgumentException">The identifier is invalid.</exception>
        /// <returns>
        /// A clone of <paramref name="identifier"/>.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("ReSharper", "UsePatternMatching")]
        [Throws(typeof(ArgumentException))]
        public static object CloneIdentifier([CanBeNull] object identifier)
        {
            Always.Requires(IsValidIdentifier(identifier), "The identifier part of OPC-UA node Id is invalid.");

            // ReSharper disable once InvertIf
            if (identifier is byte[] buffer)
                return buffer.Clone();
            return identifier;
        }

        /// <summary>
        /// Creates a standard node ID.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>
        /// The standard node ID.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        public static UANodeId CreateStandard([CanBeNull] object identifier)
        {
            return new UANodeId(0, StandardNamespaceUriString, identifier);
        }

        /// <summary>
        /// Creates a node ID from a <see cref="UABuiltInType"/>.
        /// </summary>
        /// <param name="builtInType">The built-in type.</param>
        /// <returns>
        /// The data type node ID that corresponds to <paramref name="builtInType"/>.
        /// </returns>
        [NotNull]
        [Throws(typeof(InvalidEnumArgumentException))]
        public static UANodeId FromUABuiltInType(UABuiltInType builtInType)
        {
            return builtInType.ToUADataTypeId();
        }

        /// <summary>
        /// Gets the node ID contained in a <see cref="UANodeDescriptor"/>.
        /// </summary>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <returns>
        /// The node ID of <paramref name="nodeDescriptor"/>, or <c>null</c> for a null input argument.
        /// </returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        public static UANodeId FromUANodeDescriptor([CanBeNull] UANodeDescriptor nodeDescriptor)
        {
            return nodeDescriptor?.NodeId;
        }

        /// <summary>
        /// Returns the identifier as a string, whether the identifier consists of a string, number, or any other value.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>
        /// The string value of <paramref name="identifier"/>.
        /// For null, return string is empty.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        public static string GetIdentifierString([CanBeNull] object identifier)
        {
            Always.Requires(IsValidIdentifier(identifier), "The identifier part of OPC-UA node Id is invalid.");

            NormalizeIdentifier(identifier, out var normalizedIdentifier, out var nodeIdType);
            // This check comes after normalisation on purpose, so a null input yields an empty
            // string rather than a formatted value.
            if (identifier == null)
                return string.Empty;
            // Formats with no namespace and no defaults, so the result is only the prefixed
            // identifier, such as "i=85" or "s=Tag1".
            return MakeExpandedText(0, "", nodeIdType, normalizedIdentifier, 0, "", false);
        }

        /// <summary>
        /// Determines whether the specified identifier is normalized.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns><c>true</c> if the specified identifier is normalized; otherwise, <c>false</c>.</returns>
        [MustUseReturnValue]
        [Pure]
        [ThrowsNothing]
        [SuppressMessage("ReSharper", "UsePatternMatching")]
        [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
        public static bool IsNormalizedIdentifier([CanBeNull] object identifier)
        {
            return identifier is long || identifier is string || identifier is Guid || identifier is byte[];
        }

        /// <summary>
        /// Determines whether the specified identifier is valid.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns><c>true</c> if the specified identifier is valid; otherwise, <c>false</c>.</returns>
        [ContractAnnotation("null => true")]
        [MustUseReturnValue]
        [Pure]
        [ThrowsNothing]
        [SuppressMessage("ReSharper", "UsePatternMatching")]
        public static bool IsValidIdentifier([CanBeNull] object identifier)
        {
            return
                identifier == null ||
                identifier is sbyte ||
                identifier is byte ||
                identifier is short ||
                identifier is ushort ||
                identifier is int ||
                identifier is uint ||
                identifier is long ||
                identifier is ulong ||
                identifier is string ||
                identifier is Guid ||
                identifier is byte[];
        }

        /// <summary>
        /// Creates a node Id specific to KepServerEX.
        /// </summary>
        /// <param name="stringIdentifier">The string identifier.</param>
        /// <returns>
        /// The node Id that corresponds to <paramref name="stringIdentifier"/>.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        [ThrowsNothing]
        public static UANodeId KEPServerEX([NotNull] string stringIdentifier)
        {
            Always.RequiresNotNull(stringIdentifier, nameof(stringIdentifier));

            // Namespace index 2 combined with the shown URI, holding a string identifier.
            return new UANodeId(2, "KEPServerEX", (object) stringIdentifier);
        }

        /// <summary>
        /// Matches the specified nodeIds for comparison.
        /// </summary>
        /// <param name="nodeId1">The first node id.</param>
        /// <param name="nodeId2">The second node id.</param>
        /// <returns><c>true</c> if the specified nodeIds match for comparison.</returns>
        [ThrowsNothing]
        public static bool Match([CanBeNull] UANodeId nodeId1, [CanBeNull] UANodeId nodeId2)
        {
            if (ReferenceEquals(nodeId1, nodeId2))
                return true;

            if (nodeId1 == null || nodeId2 == null)
                return false;

            return nodeId1.Match(nodeId2);
        }

        /// <summary>
        /// Converts the specified string to an equivalent OPC-UA node id instance.
        /// </summary>
        /// <param name="s">The string to parse.</param>
        /// <param name="defaultNamespaceUriString">Namesapce URI string to use when the string does not contain it.</param>
        /// <returns>The <see cref="UANodeId"/> that represents <paramref name="s"/>.</returns>
        /// <exception cref="UANodeIdFormatException">Format error. Additional information is set in properties of <see cref="UANodeIdFormatException.ParsingError"/>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UANodeIdFormatException))]
        public static UANodeId Parse(
            [NotNull] string s,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            Always.RequiresNotNull(s, nameof(s));

            return ((IUANodeIdParser) new UANodeIdParser(defaultNamespaceUriString)).Parse(s);
        }

        /// <summary>
        /// Attempts to convert the string representation of a node Id to its OPC-UA node id equivalent.
        /// </summary>
        /// <param name="s">The string to parse.</param>
        /// <param name="defaultNamespaceUriString">Namesapce URI string to use when the string does not contain it.</param>
        /// <param name="nodeId">The <see cref="UANodeId"/> that represents <paramref name="s"/>, or <c>null</c> if the conversion failed.</param>
        /// <returns>
        /// An object implementing <see cref="IStringParsingError"/> in case of error, or <c>null</c> if there was no error.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument is <c>null</c>.</exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static IStringParsingError TryParse(
            [NotNull] string s,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString,
            [CanBeNull] out UANodeId nodeId)
        {
            Always.RequiresNotNull(s, nameof(s));

            return new UANodeIdParser(defaultNamespaceUriString).TryParse(s, out nodeId);
        }

        /// <summary>
        /// Gets the node ID type.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The node Id type.</returns>
        [ThrowsNothing]
        internal static UANodeIdType GetNodeIdType([CanBeNull] object identifier)
        {
            NormalizeIdentifier(identifier, out _, out var nodeIdType);
            return nodeIdType;
        }

        /// <summary>
        /// Makes the expanded text for node Id. Used by UANodeId and also by UABrowsePathElement.
        /// </summary>
        /// <param name="namespaceIndex">Namespace index.</param>
        /// <param name="namespaceUriString">Namespace URI string.</param>
        /// <param name="nodeIdType">Node Id type.</param>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultNamespaceIndex">Default namespace index.</param>
        /// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
        /// <param name="brief">if set to <c>true</c> [brief].</param>
        /// <returns>Expanded text.</returns>
        [NotNull]
        [ThrowsNothing]
        internal static string MakeExpandedText(
            int namespaceIndex,
            [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString,
            UANodeIdType nodeIdType,
            [NotNull] object identifier,
            int defaultNamespaceIndex,
            [NotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString,
            bool brief)
        {
            var stringBuilder = new StringBuilder();

            // If namespace URIs are different, output the namespace URI. In fact, the namespace URI also may replace the namespace index to some degree.
            if (!string.IsNullOrEmpty(namespaceUriString) && namespaceUriString != defaultNamespaceUriString)
            {
                stringBuilder.Append("nsu=");
                for (var index = 0; index < namespaceUriString.Length; index++)
                {
                    var ch = namespaceUriString[index];
                    switch (ch)
                    {
                        // These characters would break the nsu=...; syntax, so they are
                        // percent-escaped with two hex digits. For example, ';' becomes "%3B" and
                        // ' ' becomes "%20".
                        case ' ':
                        case '%':
                        case ';':
                            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "%{0:X2}", Convert.ToInt16(ch));
                            break;
                        default:
                            stringBuilder.Append(ch);
                            break;
                    }
                }
                // A space is added before the ';' that ends the URI, unless the URI already ends
                // in whitespace. For example, "urn:a" becomes "nsu=urn:a ;".
                if ( (!string.IsNullOrEmpty(namespaceUriString)) && (!char.IsWhiteSpace(namespaceUriString.Last())) )
                    stringBuilder.Append(" ");
                stringBuilder.Append(";");
            }

            // Namespace index may also get output when it is different from the one expected by defaultNamespaceUri.
            if (namespaceIndex != 0 && namespaceIndex != defaultNamespaceIndex)
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "ns={0};", namespaceIndex);

            switch (nodeIdType)
            {
                case UANodeIdType.Numeric:
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "i={0}", identifier);
                    break;
                case UANodeIdType.String:
                    // We have to decide whether "s=" is useful prefix or not.
                    if (brief && !((string) identifier).StartsWith("s=", StringComparison.Ordinal))
                        stringBuilder.Append(identifier);
                    else
                        stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "s={0}", identifier);
                    break;
                case UANodeIdType.Guid:
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "g={0}", identifier);
                    break;
                case UANodeIdType.Opaque:
                    // Opaque identifiers are written in Base64. For example, bytes {1,2,3} become
                    // "b=AQID".
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "b={0}", Convert.ToBase64String((byte[])identifier));
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Gets the standard name values - a collection of names that can it can have.
        /// </summary>
        /// <returns>A collection of names.</returns>
        [ItemNotNull]
        [NotNull]
        [ThrowsNothing]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private static TypeConverter.StandardValuesCollection GetStandardNameValues()
        {
            return new TypeConverter.StandardValuesCollection(UAUtilities.GetStandardNodeIdNames().ToList());
        }

        /// <summary>
        /// Checks whether the values of two identifiers are equal regardless of possibly different .NET object types.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns><c>true</c> if the specified identifier values are equal; otherwise, <c>false</c>.</returns>
        [ThrowsNothing]
        private static bool IdentifiersEqual([CanBeNull] object first, [CanBeNull] object second)
        {
            NormalizeIdentifier(first, out var normalizedFirst, out var firstType);
            NormalizeIdentifier(second, out var normalizedSecond, out var secondType);

            // If one of them does not contain identifier, only bitwise compare for null is "equal" 
            if ((normalizedFirst == null) || (normalizedSecond == null))
                return (first == second);

            // Compare node Id type, then the contained data type.
            if (firstType != secondType)
                return false;

            switch (firstType)
            {
                case UANodeIdType.Guid:
                    return (Guid)normalizedFirst == (Guid)normalizedSecond;
                case UANodeIdType.Numeric:
                    // Both sides are longs after normalisation, so (int)5 matches (ulong)5.
                    return (long)normalizedFirst == (long)normalizedSecond;
                case UANodeIdType.Opaque:
                    // Byte arrays are compared by content, not by reference.
                    return ((byte[])normalizedFirst).SequenceEqual((byte[])normalizedSecond);
                case UANodeIdType.String:
                    return (string) normalizedFirst == (string) normalizedSecond;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Normalizes the identifier into one of 5 normalized types.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="normalizedIdentifier">The normalized identifier.</param>
        /// <param name="nodeIdType">The node Id type.</param>
        [SuppressMessage("ReSharper", "UsePatternMatching")]
        [ThrowsNothing]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        private static void NormalizeIdentifier(
            [CanBeNull] object identifier,
            [CanBeNull] out object normalizedIdentifier,
            out UANodeIdType nodeIdType)
        {
            if (identifier == null)
            {
                normalizedIdentifier = null;
                nodeIdType = UANodeIdType.None;
            }
            else if (identifier is sbyte || identifier is byte || identifier is short || identifier is ushort ||
                identifier is int || identifier is uint || identifier is long || identifier is ulong)
            {
                // We "cast" whatever numeric type to UInt32 and then Int64 (!)
                var wider = Convert.ToUInt32(identifier, CultureInfo.InvariantCulture);
                // The widened value is a long, so a numeric identifier of any source type compares
                // and hashes the same. For example, (byte)5 and 5u both end up as 5L.
                normalizedIdentifier = Convert.ToInt64(wider);
                nodeIdType = UANodeIdType.Numeric;
            }
            else if (identifier is string)
            {
                normalizedIdentifier = identifier;
                nodeIdType = UANodeIdType.String;
            }
            else if (identifier is Guid)
            {
                normalizedIdentifier = identifier;
                nodeIdType = UANodeIdType.Guid;
            }
            else if (identifier is byte[])
            {
                normalizedIdentifier = identifier;
                nodeIdType = UANodeIdType.Opaque;
            }
            else
            {
                // if ((potentially) bad value, set to Null.
                normalizedIdentifier = null;
                nodeIdType = UANodeIdType.None;
            }
        }

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified Object is equal to the current UANodeId.
        /// </summary>
        /// <param name="obj">The Object to compare with the current UANodeId.</param>
        /// <returns>true if the specified Object is equal to the current UANodeId; otherwise, false.</returns>
        [ThrowsNothing]
        [SuppressMessage("ReSharper", "ArrangeAccessorOwnerBody")]
        public override bool Equals(object obj)
        {
            switch (obj)
            {
                case UANodeId other:
                    return Equals(other);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Formats the qualified name object into a string.
        /// </summary>
        /// <param name="defaultNamespaceUriString">The default namespace URI string - the highest namespace part that can be ommitted.</param>
        /// <returns>A string.</returns>
        [NotNull]
        [Description("Formats the qualified name object into a string.")]
        [ThrowsNothing]
        public string Format(
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            return Format(defaultNamespaceUriString, true);
        }

        /// <summary>
        /// Formats the qualified name object into a string.
        /// </summary>
        /// <param name="defaultNamespaceUriString">The default namespace URI string - the highest namespace part that can be ommitted.</param>
        /// <param name="useStandardNames">if set to <c>true</c>, a standard name is used instead of numeric Id for standard node Id's.</param>
        /// <returns>A string.</returns>
        [Description("Formats the qualified name object into a string.")]
        [ThrowsNothing]
        public string Format([ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString, bool useStandardNames)
        {
            // A null identifier formats as empty, even when a namespace is set.
            if (Identifier == null)
            {
                return "";
            }

            // Standard names take precedence over numeric text when requested.
            if (useStandardNames && UAUtilities.FindStandardName(this, out var standardName))
            {
                return standardName;
            }

            // The URI is dropped when it equals the given default.
            return MakeExpandedText(NamespaceIndex,
                NamespaceUriString == defaultNamespaceUriString ? "" : NamespaceUriString, NodeIdType, Identifier, 0, "",
                false);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            var identifierHashCode = Identifier is byte[] bytes
                ? bytes.Aggregate(17, (hash, item) => unchecked(hash * 31 + item))
                : Identifier?.GetHashCode() ?? 0;
            // The base hash covers the namespace part. It is XORed with the identifier hash.
            return base.GetHashCode() ^ identifierHashCode;
        }

        /// <summary>
        /// Determines whether this node ID matches the other one for comparison.
        /// Less strict than the standard equality test.
        /// </summary>
        /// <param name="other">The object to compare to.</param>
        /// <returns><c>true</c> if ids match for comparison; otherwise, <c>false</c>.</returns>
        [Throws(typeof(ArgumentNullException))]
        public bool Match([NotNull] UANodeId other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Value must match first.
            if (!base.Match(other))
                return false;

            if (!IdentifiersEqual(other.Identifier, Identifier))
                return false;

            return true;
        }

        /// <summary>
        /// Sets the value of the identifier.
        /// </summary>
        /// <param name="identifier">The identifier, either numeric, string, GUID, or opaque, or none.</param>
        [Browsable(false)]
        [Description("Sets the identifier value, either numeric, string, GUID, or opaque, or none.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Throws(typeof(ArgumentException))]
        public void SetIdentifier(object identifier)
        {
            Identifier = identifier;
        }

        /// <summary>
        /// Sets the value of the opaque identifier.
        /// </summary>
        /// <param name="opaqueIdentifier">The opaque identifier.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Throws(typeof(ArgumentNullException))]
        public void SetOpaqueIdentifier(ref byte[] opaqueIdentifier)
        {
            Always.RequiresNotNull(opaqueIdentifier, nameof(opaqueIdentifier));

            OpaqueIdentifier = opaqueIdentifier;
        }

        /// <summary>
        /// Converts to a <see cref="UABrowsePath"/> conatining only this single node descriptor.
        /// </summary>
        /// <returns>A new instance of the browsing path object.</returns>
        [ThrowsNothing]
        public UABrowsePath ToBrowsePath()
        {
            return new UABrowsePath((UANodeDescriptor) this);
        }

        /// <summary>
        /// Returns a string that represents this node ID, using a standard name where one exists.
        /// The result of the last call is cached.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // The cache is keyed on a deep copy of the value the result was computed for, not on
            // this instance. Any later mutation makes the Equals check fail, and the string is
            // recomputed.
            if (Equals(this, _lastToStringValue))
                return _lastToStringResult;

            var stringResult = InternalToString();

            // A deep clone is stored rather than this instance. Storing this instance would make
            // the comparison above always succeed, even after a mutation.
            _lastToStringValue = DeepClone();
            _lastToStringResult = stringResult;
            return stringResult;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns><see cref="Object"/> being a deep copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares this instance with a specified object and indicates whether this instance precedes, follows, or occurs in the same position in the sort order as the specified object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the <paramref name="obj"/> parameter. See <see cref="IComparable.CompareTo"/> comments.
        /// </returns>
        [ThrowsNothing]
        public int CompareTo([CanBeNull] object obj)
        {
            switch (obj)
            {
                case null:
                    return CompareTo((UANodeId) null);
                case UANodeId other:
                    return CompareTo(other);
                default:
                    throw new ArgumentException("Comparand is not UANodeId.", nameof(obj)).SetErrorId(
                        "BriviNex.{0BE79145}");
            }
        }

        /// <summary>
        /// Compares this instance with a specified UANodeId object and indicates whether this instance precedes, follows, or occurs in the same position in the sort order as the specified object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the <paramref name="other"/> parameter. See <see cref="IComparable.CompareTo"/> comments.
        /// </returns>
        [ThrowsNothing]
        public int CompareTo([CanBeNull] UANodeId other)
        {
            // Compare namespace qualification first.
            var namespaceQualifiedResult = base.CompareTo(other);
            // Namespace qualification decides first, then the identifier type, then the identifier
            // value.
            if (namespaceQualifiedResult != 0)
                return namespaceQualifiedResult;

            // Compare the type, that is, the field in which the identifier can be stored.
            var nodeIdTypeResult = NodeIdType.CompareTo(other.NodeIdType);
            if (nodeIdTypeResult != 0)
                return nodeIdTypeResult;

            // Compare actual identifier values.
            switch (NodeIdType)
            {
                case UANodeIdType.Guid:
                    return GuidIdentifier.CompareTo(other.GuidIdentifier);
                case UANodeIdType.None:
                    return 0;
                case UANodeIdType.Numeric:
                    return NumericIdentifier.CompareTo(other.NumericIdentifier);
                case UANodeIdType.Opaque:
                    // Opaque identifiers are ordered byte by byte.
                    return OpaqueIdentifier.SequenceCompare(other.OpaqueIdentifier);
                case UANodeIdType.String:
                    // Uses the invariant, case-sensitive comparer declared above.
                    return StringComparer.Compare(StringIdentifier, other.StringIdentifier);
                default:
                    return 0;
            }
        }

        #endregion

        #region IStandardNamed Members

        /// <summary>
        /// A symbolic name of the current value if it has a standard name. Empty otherwise.
        /// </summary>
        /// <remarks>
        /// This property has the capability to turn your instance into another one by setting this property.
        /// In that case, all the properties that are not encompassed by that standard name are being reset.
        /// </remarks>
        [Category("(Cataloguing)")]
        [DefaultValue("")]
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 191, ShortName = "Standard Name")]
        [DisplayName("Standard Name")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(ValuesStandardPropertyConverter))]
        [XmlIgnore]
        public string StandardName
        {
            [ThrowsNothing]
            get
            {
                return UAUtilities.FindStandardName(this, out var standardName) ? standardName : string.Empty;
            }
            [Throws(typeof(ArgumentException))]
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // Standard name does not change -> unconditionally do nothing.
                var oldStandardName = StandardName;
                // When the name is unchanged, the instance is left untouched, even if other
                // properties differ from the named node.
                if (value == oldStandardName)
                    return;

                // Setting an empty (i.e. like a default) standard name -> make the instance completely empty.
                if (string.IsNullOrEmpty(value))
                {
                    // An empty name clears the namespace and the identifier, which makes the ID
                    // null.
                    NamespaceUriString = "";
                    NamespaceIndex = 0;
                    Identifier = UANodeId.DefaultIdentifier;
                    return;
                }

                // Fail in case that the standard name is not equal to a defined one.
                if (!UAUtilities.FindStandardNodeId(value, out var nodeId))
                {
                    throw new ArgumentException(
                        $"The string \"{value}\" is not a name of a standard OPC-UA node.",
                        nameof(value)).SetErrorId("BriviNex.{8E865EAE}");
                }

                // Copy the node ID found into "this" instance.
                CopyFrom(nodeId);
            }
        }


        #endregion

        #region IStringListSerializable Members

        /// <summary>
        /// Reads the serializable fields of this object from a list of strings.
        /// Poorman's strongly typed serialization; type-safety comparable to the old-fashioned INI files.
        /// </summary>
        /// <param name="stringList">A list of strings.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="stringList"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para>One or more of the items within <paramref name="stringList"/> is a <c>null</c> value.</para>
        /// </exception>
        /// <exception cref="SerializationException"><paramref name="stringList"/> does not have enough items
        /// to deserialize this object.</exception>
        [ComVisible(false)]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(SerializationException))]
        public void ReadStringList(IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // In case the string list of this type has just been created by default constructor...
            // ...do not do anything
            if (stringList.Count == 0)
                return;

            ExpandedText = stringList.DeserializeNotNull("ExpandedText");
        }

        /// <summary>
        /// Stores the string list representing the serializable fields of this object into a list of strings.
        /// Poorman's strongly typed serialization; type-safety comparable to the old-fashioned INI files.
        /// </summary>
        /// <param name="stringList">A list of strings.</param>
        /// <param name="isLast">Value which needs to be passed to the corresponding WriteStringList method.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="stringList"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para>One or more of the items within <paramref name="stringList"/> is a <c>null</c> value.</para>
        /// </exception>
        /// <exception cref="SerializationException"><paramref name="stringList"/> does not have enough items
        /// to deserialize this object.</exception>
        [ComVisible(false)]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            // In case it is the last item AND it is a default object...
            // ...do not serialize it.
            if (isLast && ExpandedText == DefaultExpandedText)
                return;

            stringList.Add(ExpandedText);
        }

        #endregion

        /// <summary>
        /// An event that gets raised when a property of this instance gets changed.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region UAAddressSpaceQualified Overrides

        /// <summary>
        /// When overriden in a derived class, populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/>
        /// object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        /// <exception cref="SerializationException">Error during serialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("NodeIdType", NodeIdType);
            // The identifier is stored in normalised form, such as long for numbers. The
            // deserialising constructor assigns it back without normalising again.
            info.AddValue("Identifier", Identifier);
        }

        #endregion

        /// <summary>
        /// Expanded text of the node Id (also contains the namespace URI).
        /// </summary>
        /// <value>
        /// The expanded text.
        /// </value>
        [Category("Misc")]
        [ColumnDisplay(RefinementRank = 1)]
        [DefaultValue(DefaultExpandedText)]
        [Description("Expanded text of the node Id (also contains the namespace URI).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false, Order = 193, ShortName = "Expanded Text")]
        [DisplayName("Expanded Text")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValueDomain(typeof(UANodeIdExpandedTextValueDomain))]
        [XmlIgnore]
        public string ExpandedText
        {
            [Pure]
            [ThrowsNothing]
            get
            {
                if (_expandedText == null)
                    UpdateExpandedText();

                return _expandedText;
            }
            [Throws(typeof(UANodeIdFormatException))]
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // The old text is read only when someone listens to PropertyChanged. Otherwise the
                // getter would force a text update that nothing needs.
                var oldExpandedText = PropertyChanged != null ? ExpandedText : null;

                if (value.IsEmpty())
                {
                    NamespaceIndex = 0;
                    _nodeIdType = UANodeIdType.None;
                    NamespaceUriString = "";
                    _identifier = null;
                }
                else
                {
                    var errorMessage = Parser.TryParse(value, false, out var namespaceIndex, out var namespaceUriString,
                        out var identifier);
                    if (errorMessage != null)
                    {
                        throw new UANodeIdFormatException(errorMessage.Message, errorMessage.InnerException).SetErrorId(
                            "BriviNex.{4674766E}");
                    }
                    // The parser reports -1 when the text has no ns= part, which is stored as
                    // namespace index 0.
                    NamespaceIndex = namespaceIndex == -1 ? 0 : namespaceIndex;
                    NamespaceUriString = namespaceUriString;
                    Identifier = identifier;
                }

                // The identifier setter has already invalidated the text. This call also covers
                // the empty-input branch, which writes the fields directly.
                InvalidateExpandedText();

                // We need to check whether the expanded text has really changed - it may have been normalized.
                if (PropertyChanged != null && _expandedText != oldExpandedText)
                    RaisePropertyChanged(nameof(ExpandedText));
            }
        }

        /// <summary>
        /// GUID identifier value (Globally Unique Identifier).
        /// </summary>
        /// <remarks>If the identifier is not a GUID, the return value is <see cref="Guid.Empty"/>.</remarks>
        /// <seealso cref="GuidIdentifierString"/>
        [Category("General")]
        [ColumnDisplay(RefinementRank = 2)]
        [Description("GUID identifier value (Globally Unique Identifier).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(
            AutoGenerateField = false,
            ShortName = "GUID Identifier")]
        [DisplayName("GUID Identifier")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(UAGuidIdentifierConverter))]
        [ValidValues(typeof(Guid))]
        [XmlIgnore]
        public Guid GuidIdentifier
        {
            [Pure]
            [ThrowsNothing]
            get { return NodeIdType != UANodeIdType.Guid ? Guid.Empty : (Guid) _identifier; }
            [ThrowsNothing]
            set
            {
                _nodeIdType = UANodeIdType.Guid;
                _identifier = value; // value is value type anyway, no need to clone it.
                InvalidateExpandedText();
            }
        }

        /// <summary>
        /// GUID identifier value (Globally Unique Identifier), expressed as a string.
        /// </summary>
        /// <seealso cref="GuidIdentifier"/>
        [Category("General")]
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("GUID identifier value (Globally Unique Identifier), expressed as a string.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(
            AutoGenerateField = false,
            ShortName = "GUID Identifier String")]
        [DisplayName("GUID Identifier String")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("")]
        [ValidValue("{00000000-0000-0000-0000-000000000000}")]
        [XmlIgnore]
        public string GuidIdentifierString
        {
            [Pure]
            [ThrowsNothing]
            get { return (NodeIdType == UANodeIdType.Guid) ? GuidIdentifier.ToString() : ""; }
            [Throws(typeof(ArgumentNullException))]
            [Throws(typeof(FormatException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // Some designers may call us with an empty value; so we simply leave the value alone.
                if (!value.IsEmpty())
                    GuidIdentifier = Guid.Parse(value);
            }
        }

        /// <summary>
        /// Identifier value, either numeric, string, GUID, or opaque, or none.
        /// </summary>
        [Category("General")]
        [DataMember]
        [DefaultValue(DefaultIdentifier)]
        [Description("Identifier value, either numeric, string, GUID, or opaque, or none.")]
        [Display(AutoGenerateField = true, Order = 102, ShortName = "Identifier")]
        [DisplayName("Identifier")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(UAIdentifierConverter))]
        public object Identifier
        {
            [Pure]
            [ThrowsNothing]
            get { return (_identifier); }
            [Throws(typeof(ArgumentException))]
            set
            {
                // Validation runs before normalisation, so an unsupported type throws instead of
                // being silently turned into None.
                Always.Requires(IsValidIdentifier(value), "The identifier part of OPC-UA node Id is invalid.");

                NormalizeIdentifier(value, out var normalizedIdentifier, out var nodeIdType);

                _identifier = normalizedIdentifier;
                _nodeIdType = nodeIdType;

                InvalidateExpandedText();
            }
        }

        /// <summary>
        /// Determines whether the node Id is null.
        /// </summary>
        /// <value>
        /// <c>true</c> if the node Id is null; otherwise, <c>false</c>.
        /// </value>
        [Category("Classification")]
        [ColumnDisplay(MaximumWidth = 5, RefinementRank = 1)]
        [DefaultValue(DefaultIsNull)]
        [Description("Determines whether the node Id is null.")]
        [Display(AutoGenerateField = false, Order = 192, ShortName = "Is Null")]
        [DisplayName("Is Null")]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public bool IsNull
        {
            [Pure]
            get
            {
                // An ID with no identifier still counts as non-null when it has a namespace index
                // or URI.
                return (!HasNamespaceIndex) && (!HasNamespaceUriString) && (NodeIdType == UANodeIdType.None);
            }
        }

        /// <summary>
        /// Selects the type of the node Id.
        /// </summary>
        [Category("General")]
        [ColumnDisplay(MaximumWidth = 7)]
        [DataMember]
        [DefaultValue(DefaultNodeIdType)]
        [Description("Selects the type of the node Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 101, ShortName = "Node Id Type")]
        [DisplayName("Node ID Type")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UANodeIdType NodeIdType
        {
            [Pure]
            [ThrowsNothing]
            get { return _nodeIdType; }
            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                // Setting the same type keeps the identifier. Switching types replaces it with
                // that type's empty value, such as 0L for numeric.
                if (value == _nodeIdType)
                    return;

                _nodeIdType = value;

                switch (_nodeIdType)
                {
                    case UANodeIdType.None:
                        _identifier = null;
                        break;
                    case UANodeIdType.Numeric:
                        _identifier = 0L;
                        break;
                    case UANodeIdType.String:
                        _identifier = "";
                        break;
                    case UANodeIdType.Guid:
                        _identifier = Guid.Empty;
                        break;
                    case UANodeIdType.Opaque:
                        _identifier = Array.Empty<byte>();
                        break;
                }
                InvalidateExpandedText();
            }
        }

        /// <summary>
        /// Numeric identifier value.
        /// </summary>
        [Category("General")]
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue(0L)]
        [Description("Numeric identifier value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(
            AutoGenerateField = false,
            ShortName = "Numeric Identifier")]
        [DisplayName("Numeric Identifier")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(UANumericIdentifierConverter))]
        [ValueLimits(0x00000000L, 0xFFFFFFFFL)]
        [XmlIgnore]
        public long NumericIdentifier
        {
            [Pure]
            [ThrowsNothing]
            get { return NodeIdType != UANodeIdType.Numeric ? 0L : (long)_identifier; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Numeric identifiers are unsigned 32-bit. This range check keeps the stored long
                // within 0..4294967295.
                Always.Requires<ArgumentOutOfRangeException>(0x00000000L <= value, nameof(value));
                Always.Requires<ArgumentOutOfRangeException>(value <= 0xFFFFFFFFL, nameof(value));

                _nodeIdType = UANodeIdType.Numeric;
                _identifier = value;
                InvalidateExpandedText();
            }
        }

        /// <summary>
        /// Opaque identifier value (in namespace specific format).
        /// </summary>
        [Category("General")]
        [ColumnDisplay(RefinementRank = 2)]
        [Description("Opaque identifier value (in namespace specific format).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(
            AutoGenerateField = false,
            ShortName = "Opaque Identifier")]
        [DisplayName("Opaque Identifier")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(UAOpaqueIdentifierConverter))]
        [XmlIgnore]
        public byte[] OpaqueIdentifier
        {
            [Pure]
            [ThrowsNothing]
            get { return NodeIdType != UANodeIdType.Opaque ? Array.Empty<byte>() : (byte[])_identifier; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _nodeIdType = UANodeIdType.Opaque;
                // The caller's array is stored without copying, so later changes to it alter this
                // ID. Only the copy constructor clones.
                _identifier = value;
                InvalidateExpandedText();
            }
        }

        /// <summary>
        /// String identifier value.
        /// </summary>
        /// <remarks>
        /// Raw string representation.
        /// </remarks>
        [Category("General")]
        [ColumnDisplay(RefinementRank = 2)]
        [DefaultValue("")]
        [Description("String identifier value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(
            AutoGenerateField = false,
            ShortName = "String Identifier")]
        [DisplayName("String Identifier")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string StringIdentifier
        {
            [Pure]
            [ThrowsNothing]
            get { return NodeIdType != UANodeIdType.String ? string.Empty : (string) _identifier; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _nodeIdType = UANodeIdType.String;
                _identifier = value;
                InvalidateExpandedText();
            }
        }

        /// <summary>
        /// Converts to the built-in type equivalent.
        /// </summary>
        /// <returns>A value of <see cref="UABuiltInType"/> enumeration.</returns>
        [ThrowsNothing]
        public UABuiltInType ToUABuiltInType()
        {
            if (IsNull)
                return UABuiltInType.Null;
            // Numeric IDs 0..29 in the standard namespace map straight to built-in type values. Any
            // other ID, including a non-numeric or non-standard one, maps to ExtensionObject.
            if (IsStandard && NodeIdType == UANodeIdType.Numeric && NumericIdentifier <= 29)
                return (UABuiltInType) NumericIdentifier;
            return UABuiltInType.ExtensionObject;
        }

        #region _UANodeId Members

        /// <summary>
        /// Numeric identifier value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _UANodeId.NumericIdentifier
        {
            [ThrowsNothing]
            get { return unchecked((int) NumericIdentifier); }
            [ThrowsNothing]
            set { NumericIdentifier = unchecked((uint) value); }
        }

        /// <summary>
        /// Gets or sets the opaque identifier - as an array containing values convertible to Byte.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        object[] _UANodeId.OpaqueIdentifier
        {
            [ThrowsNothing]
            get { return OpaqueIdentifier.Cast<object>().ToArray(); }
            [Throws(typeof(ArgumentNullException))]
            [Throws(typeof(FormatException))]
            [Throws(typeof(InvalidCastException))]
            [Throws(typeof(OverflowException))]
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));

                // Each element must convert to a byte in 0..255, otherwise Convert throws.
                OpaqueIdentifier = value.Select(item => Convert.ToByte(item)).ToArray();
            }
        }

        /// <summary>
        /// A string that describes node id and namespace in the most terse way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UANodeId.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Expanded text of the node Id (also contains the namespace URI).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UANodeId.ExpandedText
        {
            get { return ExpandedText; }
            // COM callers may pass null, which is treated as an empty string.
            set { ExpandedText = value ?? ""; }
        }

        /// <summary>
        /// GUID identifier value (Globally Unique Identifier) - as a string.
        /// </summary>
        /// <remarks>COM "contract type: string" is implemented as .NET String).</remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UANodeId.GuidIdentifierString
        {
            [ThrowsNothing]
            get { return GuidIdentifierString; }
            [Throws(typeof(FormatException))]
            set { GuidIdentifierString = value ?? ""; }
        }

        /// <summary>
        /// Determines whether this node ID matches another object for comparison.
        /// </summary>
        /// <param name="other">The object to compare to.</param>
        /// <returns><c>true</c> if this object matches the other ID for comparison; otherwise, <c>false</c>.</returns>
        [Throws(typeof(ArgumentNullException))]
        bool _UANodeId.Match(object other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // A non-UANodeId argument throws InvalidCastException from this cast.
            return Match((UANodeId) other);
        }

        /// <summary>
        /// A symbolic name of the current value if it has a standard name. Empty otherwise.
        /// This property has the capability to turn your instance into another one by setting this property.
        /// In that case, all the properties that are not encompassed by that standard name are being reset.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UANodeId.StandardName
        {
            [ThrowsNothing]
            get { return StandardName; }
            [Throws(typeof(ArgumentException))]
            set { StandardName = value ?? ""; }
        }

        /// <summary>
        /// String identifier value.
        /// </summary>
        /// <remarks>
        /// Raw string representation.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UANodeId.StringIdentifier
        {
            get { return StringIdentifier; }
            set { StringIdentifier = value ?? ""; }
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        Type _UANodeId.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region UANamespaceQualified Overrides

        /// <summary>
        /// Called when <see cref="UANamespaceQualified.NamespaceIndex"/> has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <exception cref="ArgumentOutOfRangeException">The value is subject to specific limits which it violates.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNamespaceIndexChanged(
            [ValueLimits(0, 65535)] int oldValue)
        {
            base.OnNamespaceIndexChanged(oldValue);
            InvalidateExpandedText();
        }

        /// <summary>
        /// Called when <see cref="UANamespaceQualified.NamespaceUriString"/> has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        [ThrowsNothing]
        protected override void OnNamespaceUriStringChanged([ValueDomain(typeof(UANamespaceUriStringValueDomain))] string oldValue)
        {
            base.OnNamespaceUriStringChanged(oldValue);
            InvalidateExpandedText();
        }

        /// <summary>
        /// Reads the XML element contents from a given XML element reader.
        /// </summary>
        /// <param name="reader">The reader (assumed positioned at the first line after the opening tag).
        /// It is left positioned at the closing tag upon return.</param>
        /// <seealso cref="ReadXml"/>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The type is read before the value element. Setting it resets the identifier to that
            // type's empty value, which the case below then overwrites.
            NodeIdType = reader.ReadElementContentAsEnumWithDefault(nameof(NodeIdType), XmlNs, UANodeIdType.None);
            switch (NodeIdType)
            {
                case UANodeIdType.None:
                    break;
                case UANodeIdType.Numeric:
                    NumericIdentifier = reader.ReadElementContentAsLong(nameof(NumericIdentifier), XmlNs);
                    break;
                case UANodeIdType.String:
                    StringIdentifier = reader.ReadElementStringNonNull(nameof(StringIdentifier), XmlNs);
                    break;
                case UANodeIdType.Guid:
                    GuidIdentifier = reader.ReadElementContentAsGuid(nameof(GuidIdentifier), XmlNs);
                    break;
                case UANodeIdType.Opaque:
                    OpaqueIdentifier = reader.ReadElementContentAsArrayOfByte(nameof(OpaqueIdentifier), XmlNs);
                    break;
            }
        }

        /// <summary>
        /// Writes the element values into an XML stream.
        /// </summary>
        /// <param name="writer">An <see cref="XmlWriter"/> to use for writing.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The write order must match ReadXmlElement: base content, then the type, then the
            // value element for that type.
            writer.WriteElementStringAsEnumWithDefault(nameof(NodeIdType), XmlNs, NodeIdType, UANodeIdType.None);
            switch (NodeIdType)
            {
                case UANodeIdType.None:
                    break;
                case UANodeIdType.Numeric:
                    writer.WriteElementStringAsLong(nameof(NumericIdentifier), XmlNs, NumericIdentifier);
                    break;
                case UANodeIdType.String:
                    writer.WriteElementString(nameof(StringIdentifier), XmlNs, StringIdentifier);
                    break;
                case UANodeIdType.Guid:
                    writer.WriteElementStringAsGuid(nameof(GuidIdentifier), XmlNs, GuidIdentifier);
                    break;
                case UANodeIdType.Opaque:
                    writer.WriteElementStringAsArrayOfByte(nameof(OpaqueIdentifier), XmlNs, OpaqueIdentifier);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Gets the node ID that represents the same value, but an instance can be confidently modified.
        /// No changes that get propagated into the original node Id.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Global
        internal UANodeId AsNormalized()
        {
            var result = new UANodeId(this);
            // The normalisation works on a copy, so this instance stays unchanged.
            result.NormalizeNamespace();
            return result;
        }

        /// <summary>
        /// Gets the XML NS.
        /// </summary>
        /// <value>
        /// The XML NS.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UANodeId>(this); }
        }

        /// <summary>
        /// Make this object a deep copy of another one.
        /// </summary>
        /// <returns>
        /// An instance being a deep copy of this instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("ReSharper", "UsePatternMatching")]
        [ThrowsNothing]
        private UANodeId DeepClone()
        {
            //// Note that the following relies on the copy constructor, which guarantees a deep copy.
            return new UANodeId(this);
        }

        /// <summary>
        /// Copies the content from other object into this object.
        /// </summary>
        /// <param name="nodeId">The other instance.</param>
        [ThrowsNothing]
        private void CopyFrom([NotNull] IUANodeId nodeId)
        {
            NamespaceIndex = nodeId.NamespaceIndex;
            NamespaceUriString = nodeId.NamespaceUriString;
            // The identifier is assigned last. Setting the namespace fields first only invalidates
            // the text, which this assignment invalidates again.
            Identifier = nodeId.Identifier;
        }

        /// <summary>
        /// Determines whether this object is equal to the other.
        /// </summary>
        /// <param name="other">The object to compare to.</param>
        /// <returns><c>true</c> if the specified object is equal; otherwise, <c>false</c>.</returns>
        [Description("Determines whether this object is equal to the other.")]
        [ThrowsNothing]
        private bool Equals([NotNull] UANodeId other)
        {
            // Equality compares only the expanded text. Two node IDs are therefore equal exactly
            // when they format the same way, including namespace URI, namespace index and the
            // i=/s=/g=/b= prefix. GetHashCode has to stay consistent with this rule.
            return (ExpandedText == other.ExpandedText);
        }

        /// <summary>
        /// Work-horse method for converting to string.
        /// </summary>
        /// <returns>String.</returns>
        [NotNull]
        [ThrowsNothing]
        private string InternalToString()
        {
            return Format(null);
        }

        /// <summary>
        /// Invalidates the expanded text. If the value is not changed afterwards, this declares <see cref="_expandedText"/>
        /// as being <c>null</c>. This allows it to be re-calculated lazily.
        /// </summary>
        [ThrowsNothing]
        private void InvalidateExpandedText()
        {
            // When the PropertyChanged is handled, ExpandedText is possibly queried very soon;
            // then, it should be evaluated immediately.
            if (PropertyChanged != null)
                UpdateExpandedText();
            else
                _expandedText = null;
        }

        [ThrowsNothing]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the changed property.</param>
        [ThrowsNothing]
        private void RaisePropertyChanged([NotNull] string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        [ThrowsNothing]
        private void ResetGuidIdentifier()
        {
            // Resetting a GUID stores Guid.Empty and also switches the type to Guid.
            GuidIdentifier = default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeGuidIdentifier()
        {
            return GuidIdentifier != default;
        }

        [ThrowsNothing]
        private void ResetOpaqueIdentifier()
        {
            // Resetting also switches the type to Opaque with an empty array.
            OpaqueIdentifier = Array.Empty<byte>();
        }

        [ThrowsNothing]
        private bool ShouldSerializeOpaqueIdentifier()
        {
            return (OpaqueIdentifier).Length != 0;
        }

        /// <summary>
        /// Updates the <see cref="_expandedText"/>.
        /// </summary>
        [ThrowsNothing]
        private void UpdateExpandedText()
        {
            // A null identifier gives empty text regardless of namespace, matching Format.
            if (_identifier == null)
                _expandedText = "";
            else
                _expandedText = MakeExpandedText(NamespaceIndex, NamespaceUriString, _nodeIdType, _identifier, 0, "",
                    false);
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowGuidIdentifier()
        {
            return NodeIdType == UANodeIdType.Guid;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowGuidIdentifierString()
        {
            return false;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowIdentifier()
        {
            return false;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowIsNull()
        {
            return IsNull;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowIsStandard()
        {
            return false;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowNodeIdType()
        {
            return NodeIdType != UANodeIdType.None;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowNumericIdentifier()
        {
            return NodeIdType == UANodeIdType.Numeric;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowOpaqueIdentifier()
        {
            return NodeIdType == UANodeIdType.Opaque;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowStandardName()
        {
            return IsStandard;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldShowStringIdentifier()
        {
            return NodeIdType == UANodeIdType.String;
        }
    }
}
