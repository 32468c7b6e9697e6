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
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    /// <summary>
    /// A parser for OPC-UA qualified names.
    /// </summary>
    // === Type Characteristics ===
    [ComVisible(true)]
    [Guid("5C8C6E25-2D58-41E2-9E05-C0D6568AB138")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAQualifiedNameParser))]
    [ExceptionContractAnnotation(true)]
    // === Serialization ===
    [Serializable]
    // === Parsing ===
    [Description("A parser for OPC-UA qualified names.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // === Testing ===
    [InheritTesters(false)]
    [Instances(typeof(UAQualifiedNameParser))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // === Visibility ===
    [Designable]
    [DisplayName("OPC-UA Qualified Name Parser")]
    public sealed class UAQualifiedNameParser : UANamespaceQualifiedParser, ComTypes._UAQualifiedNameParser, IUAQualifiedNameParser
    {
        #region Sole instances

        /// <summary>
        /// Default instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAQualifiedNameParser Default
        {
            // Each read returns a new parser whose default namespace URI is the empty string, so
            // unqualified names parse with an empty URI.
            [ThrowsNothing]
            get { return new UAQualifiedNameParser(); }
        }

        /// <summary>
        /// Standard
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAQualifiedNameParser Standard
        {
            // Each read returns a new parser whose default namespace URI is
            // StandardNamespaceUriString, so unqualified names resolve to that namespace.
            [ThrowsNothing]
            get { return new UAQualifiedNameParser(StandardNamespaceUriString); }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UAQualifiedNameParser"/> class.
        /// </summary>
        [ThrowsNothing]
        // default namespace URI = ""
        public UAQualifiedNameParser() : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAQualifiedNameParser"/> class.
        /// </summary>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. <c>null</c> means none (and the default configuration).</param>
        [ThrowsNothing]
        public UAQualifiedNameParser([CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            // A null value means no default namespace. Any qualified name without "ns=" or "nsu="
            // then fails with NoNamespace, whatever the caller wants.
            this.DefaultNamespaceUriString = defaultNamespaceUriString;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAQualifiedNameParser" /> class based on the
        /// existing <see cref="UAQualifiedNameParser" /> instance.
        /// </summary>
        /// <param name="qualifiedNameParser">The parser instance that provides the settings for the new instance.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="qualifiedNameParser"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UAQualifiedNameParser([NotNull] UAQualifiedNameParser qualifiedNameParser)
            : base(Always.PassThroughNonNull(qualifiedNameParser, nameof(qualifiedNameParser)))
        {
        }

        #endregion

        #region Private Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UAQualifiedNameParser" /> class from serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info" /> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">An error occurred while deserializing the object data.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UAQualifiedNameParser([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written in GetObjectData, or previously serialized
            // parsers cannot be read back.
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
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required before the field-based comparison in the
            // base class is used.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UAQualifiedNameParser) obj);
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

        #endregion

        [Throws(typeof(UAQualifiedNameFormatException))]
        public UAQualifiedName Parse(string expandedText)
        {
            // Null becomes an empty string, so TryParse's null check never throws here; every
            // failure surfaces as a UAQualifiedNameFormatException.
            IStringParsingError errorMessage = this.TryParse(expandedText ?? "", out UAQualifiedName qualifiedName);
            if (errorMessage != null)
                throw new UAQualifiedNameFormatException(errorMessage.Message, errorMessage.InnerException)
                    .SetErrorId("BriviNex.{681218F3}");

            return qualifiedName;
        }

        /// <summary>
        /// Returns a clone of this instance, not sharing anything with this instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
            => DeepClone();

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
            Always.RequiresNotNull(info, nameof(info));

            // Base fields go first and only this class's key is added; the deserializing
            // constructor reads the same key after the base constructor has run.
            base.GetObjectData(info, context);

            // A null default namespace is stored as null and comes back as "none", not as an empty
            // string.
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
        public static bool operator ==([CanBeNull] UAQualifiedNameParser left, [CanBeNull] UAQualifiedNameParser right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before it calls the
            // virtual Equals.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Implements the != operator.
        /// </summary>
        /// <param name="left">The left-hand side parameter of the operator.</param>
        /// <param name="right">The right-hand side parameter of the operator.</param>
        /// <returns>The result of the operation.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAQualifiedNameParser left, [CanBeNull] UAQualifiedNameParser right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Methods

        [NotNull]
        [ThrowsNothing]
        private static StringParsingError CreateQualifiedNameParsingError(
            [NotNull] Enum code, [NotNull] string message, [NotNull] string qualifiedNameText)
        {
            // Every message ends with the offending text, so the failing input shows up in the
            // error.
            var error = new StringParsingError(
                code, message + " OPC UA qualified name text: " + qualifiedNameText + " .");

            return error;
        }

        //----------------------------------------------------------------------------------------------------------
        #region Explicit implementation of ComTypes._UAQualifiedNameParser

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAQualifiedNameParser.DisplayString
        {
            [ThrowsNothing]
            get { return this.ToString(); }
        }

        [ThrowsNothing]
        BriviNex.BaseLib.ComTypes._StringParsingError ComTypes._UAQualifiedNameParser.TryParse(string s, out object qualifiedName)
        {
            // A null from COM clients becomes an empty string, so this entry point reports a
            // format error rather than throwing on null.
            IStringParsingError result = this.TryParse(s ?? "", out UAQualifiedName outQualifiedName);
            qualifiedName = outQualifiedName;
            // The cast relies on the returned error also implementing the COM error interface.
            return (BriviNex.BaseLib.ComTypes._StringParsingError) result;
        }

        // This exposes the runtime type to COM clients.
        Type ComTypes._UAQualifiedNameParser.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region IParser Members

        /// <summary>
        /// Converts the string representation of an OPC-UA qualified name to equivalent qualified name object.
        /// A return value indicates whether the conversion succeeded.
        /// This method never throws an exception, even if the qualified name text is badly formatted.
        /// </summary>
        /// <param name="s">A string containing an OPC-UA qualified name to convert.</param>
        /// <param name="qualifiedName">When this method returns, contains the OPC-UA qualified name equivalent
        /// of the text contained in <paramref name="s"/>, if the conversion succeeded,
        /// or <c>null</c> if the conversion failed.</param>
        /// <returns>A <see cref="StringParsingError"/> instance in case of failure (reporting the reason), or
        /// <c>null</c> in case of success.</returns>
        /// <exception category="Null argument exception">
        /// The value of <paramref name="s"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public IStringParsingError TryParse(string s, out UAQualifiedName qualifiedName)
        {
            // A null input is rejected before parsing; only text that is present gets an error
            // value instead of an exception.
            Always.RequiresNotNull(s, nameof(s));

            // A standard qualified name returns at once and bypasses the string-identifier and
            // namespace checks in the internal TryParse.
            if (UseStandardNames)
            {
                if (UAUtilities.FindStandardQualifiedName(s, out qualifiedName))
                {
                    return null;
                }
            }

            IStringParsingError errorMessage = TryParse(s, out int namespaceIndex, out string namespaceUriString,
                out string name);
            if (errorMessage != null)
            {
                qualifiedName = null;
                return errorMessage;
            }
            // The -1 "no index given" marker becomes index 0. For example, "nsu=urn:x;s=Foo"
            // yields index 0, URI "urn:x" and name "Foo".
            qualifiedName = new UAQualifiedName(namespaceIndex == -1 ? 0 : namespaceIndex, namespaceUriString, name);
            return null;
        }

        #endregion

        //-----------------------------------------------------------------------------

        /// <summary>
        /// Converts the string representation of a qualified name to its parts.
        /// A return value indicates whether the conversion succeeded.
        /// This method never throws an exception, even if the text is badly formatted.
        /// </summary>
        /// <param name="s">A string containing a qualified name to convert.</param>
        /// <param name="namespaceIndex">When this method returns, contains the NS=nnn part of the qualified name, or <c>-1</c> if not specified.</param>
        /// <param name="namespaceUriString">When this method returns, contains the namespace URI string of the qualified name, if specified
        /// in the "nsu=..." syntax, or <c>null</c> if not being thus specified.</param>
        /// <param name="name">When this method returns, contains the identifier part of the qualified name, or <c>null</c> in case of failure.</param>
        /// <returns>A <see cref="StringParsingError"/> instance in case of failure (reporting the reason), or
        /// <c>null</c> in case of success.</returns>
        [CanBeNull]
        [ThrowsNothing]
        internal IStringParsingError TryParse([NotNull] string s,
            out int namespaceIndex,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] out string namespaceUriString,
            [CanBeNull] out string name)
        {
            // The name stays null on every failure path; it is assigned only once all checks have
            // passed.
            name = null;
            // The text is parsed with the general identifier syntax; only a string identifier is
            // accepted as a name afterwards.
            IStringParsingError errorMessage = TryParse(s, out namespaceIndex, out namespaceUriString, out object value);
            if (errorMessage != null)
            {
                return errorMessage;
            }
            // A numeric or other non-string identifier, such as "i=5", is rejected with
            // NotAStringId. The message names the identifier's actual kind.
            if (!(value is string qualifiedName))
            {
                return CreateQualifiedNameParsingError(UAQualifiedNameFormatErrorCode.NotAStringId,
                    $"The qualified name has an identifier that is not of String type; instead, it is a {UANodeId.GetNodeIdType(value)}.", s);
            }
            // We check how they succeeded
            if (namespaceIndex == -1 && namespaceUriString == null)
            {
                // Neither NS nor NSU are present in string
                if (this.DefaultNamespaceUriString == null)
                {
                    // Unlike node ID parsing, there is no requireNamespace switch: without a
                    // default namespace an unqualified name always fails.
                    return CreateQualifiedNameParsingError(UAQualifiedNameFormatErrorCode.NoNamespace,
                        "The qualified name contains neither the namespace index nor the namespace URI.", s);
                }
                // The default applies only when neither "ns=" nor "nsu=" is present. With the
                // parameterless constructor it is the empty string.
                namespaceUriString = this.DefaultNamespaceUriString;
            }
            else if (namespaceUriString == null)
            {
                // Namespace URI string not present, but an index found
                namespaceUriString = string.Empty;
            }
            name = qualifiedName;
            return null;
        }

        #region Private Methods

        // The copy constructor copies every setting, so the clone shares nothing mutable with this
        // instance.
        [NotNull]
        [ThrowsNothing]
        private UAQualifiedNameParser DeepClone()
            => new UAQualifiedNameParser(this);

        // The argument is never null here, because the public Equals has already checked null and
        // the exact type.
        [ThrowsNothing]
        private bool Equals([NotNull] UAQualifiedNameParser other)
            // Field-based
            => base.Equals(Check.PassThroughNonNull(other, nameof(other)));

        #endregion
    }
}
