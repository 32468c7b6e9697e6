using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    /// <summary>
    /// A parser for OPC-UA node IDs.
    /// </summary>
    // === Type Characteristics ===
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("AB36C612-6FCE-4013-8F3F-59BE26DC387C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UANodeIdParser))]
    [ExceptionContractAnnotation(true)]
    // === Serialization ===
    [Serializable]
    // === Parsing ===
    [Description("A parser for OPC-UA node IDs.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // === Testing ===
    [Instances(typeof(UANodeIdParser))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // === Visibility ===
    [Designable]
    [DisplayName("OPC-UA Node ID Parser")]
    public sealed class UANodeIdParser : UANamespaceQualifiedParser, ComTypes._UANodeIdParser, IUANodeIdParser
    {
        /// <summary>
        /// Standard
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeIdParser Standard
        {
            // Each read builds a new parser, so a caller that changes the returned instance never
            // affects other callers. It uses the parameterless constructor's default namespace
            // URI.
            [ThrowsNothing]
            get { return new UANodeIdParser(); }
        }

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeIdParser"/> class.
        /// </summary>
        [ThrowsNothing]
        // default namespace URI = "http://opcfoundation.org/UA/"
        public UANodeIdParser() : this("http://opcfoundation.org/UA/")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeIdParser"/> class.
        /// </summary>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. <c>null</c> means none (and the default configuration).</param>
        [ThrowsNothing]
        public UANodeIdParser([CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            // A null value means there is no default namespace. Text with neither a namespace
            // index nor a namespace URI then either fails (when a namespace is required) or gets
            // an empty namespace URI.
            this.DefaultNamespaceUriString = defaultNamespaceUriString;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeIdParser" /> class based on the
        /// existing <see cref="UANodeIdParser" /> instance.
        /// </summary>
        /// <param name="nodeIdParser">The parser instance that provides the settings for the new instance.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="nodeIdParser"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeIdParser([NotNull] UANodeIdParser nodeIdParser)
            : base(Always.PassThroughNonNull(nodeIdParser, nameof(nodeIdParser)))
        {
        }

        #endregion

        #region Private Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeIdParser" /> class from serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info" /> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">An error occurred while deserializing the object data.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UANodeIdParser([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written in GetObjectData; renaming either side breaks
            // round-tripping of previously serialized data.
            this.DefaultNamespaceUriString = info.GetString("DefaultNamespaceUriString");
        }

        #endregion

        #region Object Management

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null never equals an instance, which keeps the == operator consistent when one side
            // is null.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, so a parser of a different type with the
            // same settings is not equal.
            if (obj.GetType() != this.GetType())
                return false;
            // Equality is decided by the base class's field comparison; GetHashCode uses the same
            // base, so the two stay consistent.
            return Equals((UANodeIdParser) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
            // Field-based
            => base.GetHashCode();

        /// <summary>
        /// Returns a clone of this instance, not sharing anything with this instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
            => DeepClone();

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">An error occurred while serializing the object data.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Null is rejected before anything is written, so a failed call leaves the info
            // untouched.
            Always.RequiresNotNull(info, nameof(info));

            // Base fields are written first and this class adds only its own key. The
            // deserializing constructor reads the same key after the base constructor has run.
            base.GetObjectData(info, context);

            // A null default namespace is stored as null, so it comes back as "none" after
            // deserialization rather than as an empty string.
            info.AddValue("DefaultNamespaceUriString", this.DefaultNamespaceUriString);
        }

        #endregion

        #region Operators

        //-----------------------------------------------------------------------------
        // Operators

        /// <summary>
        /// Implements the == operator.
        /// </summary>
        /// <param name="left">The left-hand side parameter of the operator.</param>
        /// <param name="right">The right-hand side parameter of the operator.</param>
        /// <returns>The result of the operation.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANodeIdParser left, [CanBeNull] UANodeIdParser right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before it calls the
            // virtual Equals, so neither side has to be non-null.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Implements the != operator.
        /// </summary>
        /// <param name="left">The left-hand side parameter of the operator.</param>
        /// <param name="right">The right-hand side parameter of the operator.</param>
        /// <returns>The result of the operation.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANodeIdParser left, [CanBeNull] UANodeIdParser right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Methods

        [NotNull]
        [ThrowsNothing]
        private static StringParsingError CreateNodeIdParsingError(
            [NotNull] Enum code, [NotNull] string message, [NotNull] string nodeIdText)
        {
            // The offending text is appended to every message, so callers can see which input
            // failed without keeping it themselves.
            var error = new StringParsingError(
                code, message + " OPC UA node Id text: " + nodeIdText + " .");

            return error;
        }

        #region IParser Members

        /// <summary>
        /// Converts the string representation of an OPC-UA node Id to equivalent node Id object.
        /// A return value indicates whether the conversion succeeded.
        /// This method never throws an exception, even if the text is badly formatted.
        /// </summary>
        /// <param name="s">A string containing an OPC-UA node Id to convert.</param>
        /// <param name="requireNamespace">if set to <c>true</c>, the namespace may not be omitted.</param>
        /// <param name="nodeId">When this method returns, contains the OPC-UA node Id equivalent
        /// of the text contained in <paramref name="s"/>, if the conversion succeeded,
        /// or <c>null</c> if the conversion failed.</param>
        /// <returns>A <see cref="StringParsingError"/> instance in case of failure (reporting the reason), or
        /// <c>null</c> in case of success.</returns>
        /// <exception category="Null argument exception">
        /// The value of <paramref name="s"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Description("Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded.")]
        [Throws(typeof(ArgumentNullException))]
        public IStringParsingError TryParse(string s, bool requireNamespace, out UANodeId nodeId)
        {
            // A null input is rejected up front; only text that is present goes through the
            // error-returning path.
            Always.RequiresNotNull(s, nameof(s));

            string namespaceUriString;
            int namespaceIndex;
            object identifier;
            // The namespace index comes back as -1 when the text has no "ns=" part. The URI comes
            // back as null when there is no "nsu=" part.
            IStringParsingError errorMessage = TryParse(s, requireNamespace, out namespaceIndex, out namespaceUriString,
                out identifier);
            if (errorMessage != null)
            {
                nodeId = null;
                return errorMessage;
            }
            // The -1 "not given" marker is mapped to namespace index 0 here. For example,
            // "nsu=urn:x;s=Foo" yields index 0 with URI "urn:x".
            nodeId = new UANodeId(namespaceIndex == -1 ? 0 : namespaceIndex, namespaceUriString, identifier);
            return null;
        }

        #endregion

        #region Explicit implementation of ComTypes._UANodeIdParser

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UANodeIdParser.DisplayString
        {
            // The COM display text is whatever ToString returns for this instance.
            [ThrowsNothing]
            get { return this.ToString(); }
        }

        // Clone
        [ThrowsNothing]
        object ComTypes._UANodeIdParser.Clone()
        {
            return DeepClone();
        }

        // Parse
        [Throws(typeof(UANodeIdFormatException))]
        UANodeId ComTypes._UANodeIdParser.Parse(string s, bool requireNamespace)
        {
            // A null from COM clients becomes an empty string, so the null check is not hit. An
            // empty text is then reported as a format error instead of a null-argument error.
            return ((IUANodeIdParser) this).Parse(s ?? "", requireNamespace);
        }

        // TryParse
        [ThrowsNothing]
        StringParsingError ComTypes._UANodeIdParser.TryParse(string s, bool requireNamespace, out object nodeId)
        {
            UANodeId outResult;
            // The null-to-empty substitution keeps this COM entry point from throwing on a null
            // argument.
            IStringParsingError result = this.TryParse(s ?? "", requireNamespace, out outResult);
            nodeId = outResult;
            // The cast relies on errors from this path being StringParsingError instances;
            // CreateNodeIdParsingError produces that type.
            return (StringParsingError) result;
        }

        // Type
        Type ComTypes._UANodeIdParser.GetType()
        {
            // This exposes the runtime type to COM clients, which cannot call the object's GetType
            // directly.
            return base.GetType();
        }

        #endregion

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Converts the string representation of a node Id to equivalent node Id object.
        /// A return value indicates whether the conversion succeeded.
        /// This method never throws an exception, even if the text is badly formatted.
        /// </summary>
        /// <param name="s">A string containing a node Id to convert.</param>
        /// <param name="requireNamespace">if set to <c>true</c>, the namespace may not be omitted.</param>
        /// <param name="namespaceIndex">When this method returns, contains the NS=nnn part of the node ID, or <c>-1</c> if not specified.</param>
        /// <param name="namespaceUriString">When this method returns, contains the namespace URI string of the node ID, if specified
        /// in the "nsu=..." syntax, or <c>null</c> if not being thus specified.</param>
        /// <param name="identifier">When this method returns, contains the identifier part of the node ID, or <c>null</c> in case of failure.</param>
        /// <returns>A <see cref="StringParsingError"/> instance in case of failure (reporting the reason), or
        /// <c>null</c> in case of success.</returns>
        [CanBeNull]
        [ThrowsNothing]
        internal IStringParsingError TryParse([NotNull] string s, bool requireNamespace,
            out int namespaceIndex,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] out string namespaceUriString,
            [CanBeNull] out object identifier)
        {
            // Support the BriviNex standard node IDs and quickly identify these.
            if (this.UseStandardNames)
            {
                // A standard node ID match returns at once, so it skips both the default-namespace
                // substitution and the requireNamespace check below.
                if (UAUtilities.FindStandardNodeId(s, out var standardNodeId))
                {
                    namespaceIndex = standardNodeId.NamespaceIndex;
                    namespaceUriString = standardNodeId.NamespaceUriString;
                    identifier = standardNodeId.Identifier;
                    return null;
                }
            }
            {
                // All others are determined here.
                IStringParsingError errorMessage = TryParse(s, out namespaceIndex, out namespaceUriString,
                    out identifier);
                if (errorMessage != null)
                {
                    return errorMessage;
                }
                // We check how they succeeded
                if (namespaceIndex == -1 && namespaceUriString == null)
                {
                    // Neither NS nor NSU are present in string
                    if (this.DefaultNamespaceUriString == null)
                    {
                        // Without a default namespace, an unqualified node ID is an error only
                        // when requireNamespace is true; otherwise it continues with an empty URI.
                        if (requireNamespace)
                        {
                            // We have neither default namespace URI nor default namespace index - error
                            return CreateNodeIdParsingError(UANodeIdFormatErrorCode.NoNamespace,
                                "The expanded node Id contains neither the namespace URI nor the namespace index. You should include"
                                + " the namespace URI, in \"nsu=...\" form, in the expanded node Id (using a namespace index is not"
                                + " recommended).", s);
                        }
                    }
                    namespaceUriString = this.DefaultNamespaceUriString ?? string.Empty;
                }
                else if (namespaceUriString == null)
                {
                    // Namespace URI string not present, but an index found
                    namespaceUriString = string.Empty;
                }
                // The outputs are cleared on this failure so that callers cannot use a half-filled
                // result.
                if (identifier == null)
                {
                    namespaceIndex = -1;
                    namespaceUriString = null;
                    return CreateNodeIdParsingError(UANodeIdFormatErrorCode.NoIdentifier,
                        "The expanded node Id does not contain the identifier.", s);
                }
            }
            return null;
        }

        #region Private Methods

        // The argument is never null here, because the public Equals has already checked the type
        // and null.
        [ThrowsNothing]
        private bool Equals([NotNull] UANodeIdParser other)
            // Field-based
            => base.Equals(Check.PassThroughNonNull(other, nameof(other)));

        // The copy constructor copies all settings through the base class, so the clone shares
        // nothing mutable with this instance.
        [NotNull]
        [ThrowsNothing]
        private UANodeIdParser DeepClone()
            => new UANodeIdParser(this);

        #endregion
    }
}
