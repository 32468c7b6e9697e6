using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;
using BriviNex.EasyOpc.UA.ValueDomains;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    /// <summary>
    /// Parser for OPC-UA namespace qualified entities.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("A parser for OPC-UA namespace qualified entities.")]
    [Designable]
    [DisplayName("OPC-UA Namespace Qualified Parser")]
    [ExceptionContractAnnotation(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class UANamespaceQualifiedParser :
        Info, _UANamespaceQualifiedParser, IUANamespaceQualifiedParser
    {
        #region Constants

        /// <summary>
        /// The standard namespace URI.
        /// </summary>
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

        /// <summary>
        /// A character's position in this string equals its hexadecimal value, so IndexOf serves as
        /// the digit decoder. Callers upper-case each digit first, so "%2f" and "%2F" decode alike.
        /// </summary>
        private const string HexDigits = "0123456789ABCDEF";

        #endregion

        #region Private Methods

        [NotNull]
        [ThrowsNothing]
        private static StringParsingError CreateEscapedUriParsingError([NotNull] Enum code, [NotNull] string message, [NotNull] string escapedUriText)
        {
            // Produces a message such as "<message> OPC UA escaped URI text: a%4 ." The input is
            // quoted untrimmed, exactly as it was passed in.
            return new StringParsingError(code, message + " OPC UA escaped URI text: " + escapedUriText + " .");
        }

        [NotNull]
        [ThrowsNothing]
        private static StringParsingError CreateExpandedNamespaceQualifiedParsingError([NotNull] Enum code, [NotNull] string message, [NotNull] string expandedNamespaceQualifiedText)
        {
            return new StringParsingError(code, message + " OPC UA expanded namespace qualified text: " + expandedNamespaceQualifiedText + " .");
        }

        [NotNull]
        [ThrowsNothing]
        private static StringParsingError CreateNamespaceQualifiedParsingError([NotNull] Enum code, [NotNull] string message, [NotNull] string namespaceQualifiedText)
        {
            return new StringParsingError(code, message + " OPC UA namespace qualified text: " + namespaceQualifiedText + " .");
        }

        /// <summary>
        /// Returns null on success and an error otherwise. Empty text also returns null, with
        /// namespaceIndex -1 and identifier null. A namespaceIndex of -1 means there was no "ns="
        /// prefix; any parsed index is 0..65535.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        private static IStringParsingError TryParseNamespaceIndexAndIdentifier([NotNull] string text, out int namespaceIndex, [CanBeNull] out object identifier)
        {
            namespaceIndex = -1;
            identifier = null;
            if (string.IsNullOrEmpty(text))
                return null;

            string initialText = text;

            // namespace index
            int parsedNamespaceIndex = -1;
            // The match is ordinal and case-sensitive. "NS=1;i=2" is not recognised here and ends
            // up as a plain string identifier.
            if (text.StartsWith("ns=", StringComparison.Ordinal))
            {
                // The first ';' anywhere ends the index. With "ns=2;s=a;b", the identifier is
                // "a;b".
                int nextSemicolonIndex = text.IndexOf(';');
                if (nextSemicolonIndex == -1)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.InvalidNamespaceIndex,
                        "Invalid namespace index. Missing ';' somewhere after \"ns=\".", initialText);
                }

                // For "ns=2;i=5" the ';' is at 4, so Substring(3, 1) gives "2". With "ns=;i=5" the
                // substring is empty, and the empty string fails as NamespaceIndexFormat.
                string namespaceIndexString = text.Substring(3, nextSemicolonIndex - 3);
                try
                {
                    // Accepts 0..65535. "65536" and negative numbers raise OverflowException;
                    // non-digits raise FormatException.
                    parsedNamespaceIndex = Convert.ToUInt16(namespaceIndexString, CultureInfo.InvariantCulture);
                }
                catch (System.FormatException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.NamespaceIndexFormat,
                        "The format of namespace index (\"" + namespaceIndexString + "\") is invalid. An unsigned 16-bit integer is required.", initialText);
                }
                catch (OverflowException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.NamespaceIndexOverflow,
                        "Namespace index (\"" + namespaceIndexString + "\") overflow. An unsigned 16-bit integer is required.", initialText);
                }

                // first, jump over the namespace index
                text = text.Substring(nextSemicolonIndex + 1);
            }

            // identifier
            if (text.StartsWith("i=", StringComparison.Ordinal))
            {
                // try to parse
                string numericString = text.Substring(2);
                uint numericIdentifier;
                try
                {
                    numericIdentifier = Convert.ToUInt32(numericString, CultureInfo.InvariantCulture);
                }
                catch (System.FormatException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.NumericIdentifierFormat,
                        "The format of numeric identifier (\"" + numericString + "\") is invalid. An unsigned 32-bit integer is required.", initialText);
                }
                catch (OverflowException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.NumericIdentifierOverflow,
                        "Numeric identifier (\"" + numericString + "\") overflow. An unsigned 32-bit integer is required.", initialText);
                }

                // 32-bit unsigned integers are always converted to Int64
                namespaceIndex = parsedNamespaceIndex;
                // The identifier is boxed as Int64, not UInt32, so callers must unbox it as long.
                // The top value 4294967295 stays positive.
                identifier = Convert.ToInt64(numericIdentifier, CultureInfo.InvariantCulture);
                return null;
            }
            else if (text.StartsWith("s=", StringComparison.Ordinal))
            {
                namespaceIndex = parsedNamespaceIndex;
                // Everything after "s=" is kept verbatim, including further ';' characters. "s="
                // alone yields an empty string identifier.
                identifier = text.Substring(2);
                return null;
            }
            else if (text.StartsWith("g=", StringComparison.Ordinal))
            {
                // try to parse
                string guidString = text.Substring(2);
                Guid guidIdentifier;
                try
                {
                    // The Guid constructor accepts its standard text layouts, with or without
                    // hyphens or braces.
                    guidIdentifier = new Guid(guidString);
                }
                catch (System.FormatException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.GuidIdentifierFormat,
                        "The format of Guid identifier (\"" + guidString + "\") is invalid.", initialText);
                }
                catch (OverflowException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.GuidIdentifierOverflow,
                        "Guid identifier (\"" + guidString + "\") overflow.", initialText);
                }

                namespaceIndex = parsedNamespaceIndex;
                identifier = guidIdentifier;
                return null;
            }
            else if (text.StartsWith("b=", StringComparison.Ordinal))
            {
                // try to parse
                string base64String = text.Substring(2);
                byte[] opaqueIdentifier;
                try
                {
                    // 'byte' array is mapped to 'Byte String' representation
                    opaqueIdentifier = Convert.FromBase64String(base64String);
                }
                catch (System.FormatException)
                {
                    return CreateNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.OpaqueIdentifierFormat,
                        "The format of opaque identifier (\"" + base64String + "\") is invalid. A Base64-encoded text is required.", initialText);
                }

                // An empty "b=" decodes to an empty byte array, which is a valid identifier.
                namespaceIndex = parsedNamespaceIndex;
                identifier = opaqueIdentifier;
                return null;
            }
            else
            {
                // Any other text is taken whole as a string identifier, so unknown prefixes such
                // as "x=1" never produce an error.
                namespaceIndex = parsedNamespaceIndex;
                identifier = text;
                return null;
            }
        }

        [CanBeNull]
        [ThrowsNothing]
        private static StringParsingError TryUnescapeUri([NotNull] string text, [NotNull] StringBuilder buffer)
        {
            // Error messages quote the original text. Decoding works on the text with trailing
            // whitespace removed, so a trailing space never becomes part of the URI.
            string initialText = text;
            text = text.TrimEnd();
            for (int i = 0; i < text.Length; i++)
            {
                // check if escaping character has been found
                char ch = text[i];
                if (ch != '%')
                {
                    buffer.Append(ch);
                    continue;
                }

                // hex digits must follow
                if (i + 2 >= text.Length)
                {
                    // The check needs two characters after '%'. For "a%4" (length 3, '%' at 1), 1
                    // + 2 >= 3, so it fails here rather than reading past the end.
                    return CreateEscapedUriParsingError(UANamespaceQualifiedFormatErrorCode.EscapedCharacterTooShort,
                        "Escaped character in namespace URI is too short. At least 2 characters must follow after '%'.", initialText);
                }

                // parse hex UInt16 number
                ushort value = 0;
                // Pre-incrementing moves i over both hex digits, so the loop's own i++ resumes
                // after the escape.
                ch = text[++i];
                var digitIndex = HexDigits.IndexOf(char.ToUpperInvariant(ch));
                if (digitIndex == -1)
                {
                    return CreateEscapedUriParsingError(UANamespaceQualifiedFormatErrorCode.EscapedCharacterHexadecimalDigit,
                       $"Escaped character in namespace URI (denoted by '%') contains an invalid hexadecimal digit '{ch}'.", initialText);
                }
                value += ((ushort)digitIndex);

                // Shifting makes the value high * 16 + low. For "%2F", 2 << 4 plus 15 gives 47,
                // which is '/'.
                value <<= 4;
                ch = text[++i];
                digitIndex = HexDigits.IndexOf(char.ToUpperInvariant(ch));
                if (digitIndex == -1)
                {
                    return CreateEscapedUriParsingError(UANamespaceQualifiedFormatErrorCode.EscapedCharacterHexadecimalDigit,
                        $"Escaped character in namespace URI (denoted by '%') contains an invalid hexadecimal digit '{ch}'.", initialText);
                }
                value += ((ushort)digitIndex);

                // add the character
                char c = Convert.ToChar(value);
                // Each escape becomes one char with code 0..255. Consecutive escapes are not
                // combined into one multi-byte character, so "%C3%A9" yields two chars.
                buffer.Append(c);
            }

            // Reached only when every escape decoded. On an error return the buffer may hold a
            // partial result, and the caller discards it.
            return null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Determines whether names of standard OPC-UA entities will be parsed.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [DefaultValue(true)]
        [Description("Determines whether names of standard OPC-UA entities will be parsed.")]
        [DisplayName("Use Standard Names")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool UseStandardNames { get; set; } = true;

        /// <summary>
        /// The default namespace URI to be used if no namespace is specified in the input string.
        /// </summary>
        /// <remarks>
        /// This property cannot be used in late bound code (such as Visual Basic scripting).
        /// Use the <see cref="DefaultNamespaceUriString"/> property instead.
        /// </remarks>
        [CanBeNull]
        [Description("The default namespace URI to be used if no namespace is specified in the input string.")]
        [DisplayName("Default Namespace URI")]
        [PropertyBehavior(false)]
        [ThrowsNothing]
        public Uri DefaultNamespaceUri
        {
            get
            {
                // No Uri is stored. Each read builds a new one from DefaultNamespaceUriString, so
                // the string is the only state.
                if (DefaultNamespaceUriString != null)
                    return UriUtilities.SafeCreate(DefaultNamespaceUriString);
                return null;
            }
            set
            {
                // Assigning null clears the string. OriginalString keeps the text as it was given,
                // not a normalised form.
                DefaultNamespaceUriString = value?.OriginalString;
            }
        }

        /// <summary>
        /// The default namespace URI to be used if no namespace is specified in the input string.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [DefaultValue(StandardNamespaceUriString)]
        [Description("The default namespace URI string to be used if no namespace is specified in the input string.")]
        [DisplayName("Default Namespace URI String")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue((string)null)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        public string DefaultNamespaceUriString { get; set; }

        /// <summary>
        /// The <see cref="Object.ToString"/> value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UANamespaceQualifiedParser.DisplayString
        {
            get { return this.ToString(); }
        }
        
        #endregion
        
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UANamespaceQualifiedParser" /> class.
        /// </summary>
        [ThrowsNothing]
        protected UANamespaceQualifiedParser()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANamespaceQualifiedParser" /> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> object holding serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination of the serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UANamespaceQualifiedParser([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys are the property names, and they must match those written in GetObjectData.
            // Renaming either property breaks reading previously serialized data.
            this.DefaultNamespaceUriString = info.GetString(nameof(this.DefaultNamespaceUriString));
            this.UseStandardNames = info.GetBoolean(nameof(this.UseStandardNames));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANamespaceQualifiedParser" /> class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected UANamespaceQualifiedParser([NotNull] UANamespaceQualifiedParser namespaceQualifiedParser)
            : base(Always.PassThroughNonNull(namespaceQualifiedParser, nameof(namespaceQualifiedParser)))
        {
            this.DefaultNamespaceUriString = namespaceQualifiedParser.DefaultNamespaceUriString;
            this.UseStandardNames = namespaceQualifiedParser.UseStandardNames;
        }

        #endregion
        
        #region Public operators

        /// <summary>
        /// Compares two UANamespaceQualifiedParser objects. The result specifies whether the two
        /// UANamespaceQualifiedParser objects are equal.
        /// </summary>
        /// <param name="left">The first UANamespaceQualifiedParser.</param>
        /// <param name="right">The second UANamespaceQualifiedParser.</param>
        /// <returns>True if the objects are equal; false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANamespaceQualifiedParser left, [CanBeNull] UANamespaceQualifiedParser right)
        {
            // The static object.Equals handles null on either side and then calls the virtual
            // Equals(object). Two nulls compare equal.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two UANamespaceQualifiedParser objects. The result specifies whether the two
        /// UANamespaceQualifiedParser objects are not equal.
        /// </summary>
        /// <param name="left">The first UANamespaceQualifiedParser.</param>
        /// <param name="right">The second UANamespaceQualifiedParser.</param>
        /// <returns>False if the objects are equal; true otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANamespaceQualifiedParser left, [CanBeNull] UANamespaceQualifiedParser right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Tries to parse the OPC-UA namespace-qualified entity from the specified string.
        /// </summary>
        /// <param name="text">The string containing the OPC-UA namespace-qualified entity.</param>
        /// <param name="namespaceIndex">The namespace index (if any).</param>
        /// <param name="namespaceUriString">The namespace URI string (if any).</param>
        /// <param name="identifier">The entity's identifier.</param>
        /// <returns>
        /// <see langword="null" /> if the input string parsed successfully. Otherwise,
        /// a <b>StringParsingError</b> object describing the error.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        protected static IStringParsingError TryParse([NotNull] string text, out int namespaceIndex, [CanBeNull][ValueDomain(typeof(UANamespaceUriStringValueDomain))] out string namespaceUriString, [CanBeNull] out object identifier)
        {
            // Null text throws. Empty text returns null with namespaceIndex -1 and the other
            // outputs null.
            Always.RequiresNotNull(text, nameof(text));

            // Initial state
            namespaceIndex = -1;
            namespaceUriString = null;
            identifier = null;

            if (String.IsNullOrEmpty(text))
                return null;

            // The prefixes are read in the fixed order "svr=", "nsu=", "ns=", then the identifier.
            // Out of order, as in "nsu=u;svr=1;i=5", "svr=1;i=5" is taken as a plain string
            // identifier.
            string initialText = text;

            // server index
            if (text.StartsWith("svr=", StringComparison.Ordinal))
            {
                // The first ';' ends the server index. For "svr=3;i=1", Substring(4, 1) gives "3".
                int nextSemicolonIndex = text.IndexOf(';');
                if (nextSemicolonIndex == -1)
                {
                    return CreateExpandedNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.InvalidServerIndex,
                        "Invalid server index. Missing ';' somewhere after \"svr=\".", initialText);
                }

                string serverIndexString = text.Substring(4, nextSemicolonIndex - 4);
                try
                {
                    // just check for format, not using it at all (URI contains the server already).
                    Convert.ToUInt32(serverIndexString, CultureInfo.InvariantCulture);
                }
                catch (System.FormatException)
                {
                    return CreateExpandedNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.ServerIndexFormat,
                        "The format of server index (\"" + serverIndexString + "\") is invalid. An unsigned 32-bit integer is required.", initialText);
                }
                catch (OverflowException)
                {
                    return CreateExpandedNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.ServerIndexOverflow,
                        "Server index (\"" + serverIndexString + "\") overflow. An unsigned 32-bit integer is required.", initialText);
                }

                // Jump over the server index.
                text = text.Substring(nextSemicolonIndex + 1);
            }

            // namespace URI index
            string parsedNamespaceUri = null;
            if (text.StartsWith("nsu=", StringComparison.Ordinal))
            {
                // The URI ends at the first ';', so a literal ';' inside it must be written as
                // %3B.
                int nextSemicolonIndex = text.IndexOf(';');
                if (nextSemicolonIndex == -1)
                {
                    return CreateExpandedNamespaceQualifiedParsingError(UANamespaceQualifiedFormatErrorCode.InvalidNamespaceUri,
                        "Invalid namespace URI. Missing ';' somewhere after \"nsu=\".", initialText);
                }

                StringBuilder buffer = new StringBuilder();
                IStringParsingError parsingError = TryUnescapeUri(text.Substring(4, nextSemicolonIndex - 4), buffer);
                if (parsingError != null)
                    return parsingError;

                parsedNamespaceUri = buffer.ToString();

                // first, jump over the namespace URI
                text = text.Substring(nextSemicolonIndex + 1);
            }

            // namespace index and identifier
            IStringParsingError parsingError2 = TryParseNamespaceIndexAndIdentifier(text, out namespaceIndex, out identifier);
            // On failure the helper has already reset namespaceIndex to -1 and identifier to null.
            if (parsingError2 != null)
                return parsingError2;

            // Set only after the identifier parsed, so every error return leaves
            // namespaceUriString null even when "nsu=" decoded.
            namespaceUriString = parsedNamespaceUri;
            return null;
        }

        /// <summary>
        /// Compares this UANamespaceQualifiedParser with an object. The result specifies whether the obj
        /// is an UANamespaceQualifiedParser of the same type that is equal to this one.
        /// </summary>
        /// <param name="obj">An object.</param>
        /// <returns>True if the obj is an UANamespaceQualifiedParser of the same type and equal to this UANamespaceQualifiedParser;
        /// otherwise, false.</returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact run-time types must match. Instances of two different derived parsers are
            // never equal, even with identical settings.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((UANamespaceQualifiedParser) obj);
        }

        /// <summary>
        /// Returns a hash code for this UANamespaceQualifiedParser.
        /// </summary>
        /// <returns>An Int32 containing the hash code of this UANamespaceQualifiedParser.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // This combines the same members that Equals compares. Keep the two in step, or equal
            // parsers could hash differently.
            return HashCode.Combine(base.GetHashCode(), this.DefaultNamespaceUriString, this.UseStandardNames);
        }

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo" /> with the <see cref="UANamespaceQualifiedParser"/> object data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            
            base.GetObjectData(info, context);
            // The key names must match those read by the serialization constructor.
            info.AddValue(nameof(this.DefaultNamespaceUriString), this.DefaultNamespaceUriString);
            info.AddValue(nameof(this.UseStandardNames), this.UseStandardNames);
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Compares two UANamespaceQualifiedParser objects for equality.
        /// </summary>
        /// <param name="other">The other UANamespaceQualifiedParser.</param>
        /// <returns>True if the object are equal; false otherwise.</returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UANamespaceQualifiedParser other)
        {
            Always.RequiresNotNull(other, nameof(other));
            
            // String equality is ordinal. A null and an empty DefaultNamespaceUriString are not
            // equal.
            return
                base.Equals(other) &&
                (this.DefaultNamespaceUriString == other.DefaultNamespaceUriString) &&
                (this.UseStandardNames == other.UseStandardNames);
        }
        #endregion

        #region Private methods

        /// <summary>
        ///  Returns true if the value should be persisted. Called by code generated by Visual Studio.
        /// </summary>
        /// <returns>true if this <see cref="DefaultNamespaceUriString" /> should be persisted; false otherwise.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeDefaultNamespaceUri()
        {
            // Paired with the DefaultNamespaceUri property by the designer's ShouldSerialize
            // naming convention. Null and empty strings are both treated as nothing to persist.
            return !string.IsNullOrEmpty(DefaultNamespaceUriString);
        }

        /// <summary>
        /// Resets the property of the parser. Called by code generated by Visual Studio.
        /// </summary>
        [ThrowsNothing]
        private void ResetDefaultNamespaceUri()
        {
            DefaultNamespaceUriString = "";
        }
        #endregion

        #region _UANamespaceQualifiedParser

        /// <summary>
        /// The unqualified GetType() binds to Object.GetType, not to this explicit member, so the
        /// call does not recurse.
        /// </summary>
        Type _UANamespaceQualifiedParser.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
