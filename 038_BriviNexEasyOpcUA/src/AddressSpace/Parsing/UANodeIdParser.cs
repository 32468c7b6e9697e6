using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    /// <summary>
    /// A parser for OPC-UA node IDs.
    /// </summary>
    /// <remarks>
    /// <para>Threading: <b>Safe for multithreaded operations</b>.</para>
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UANodeIdParser))]
    [ComVisible(true)]
    [Description("A parser for OPC-UA node IDs.")]
    [Designable]
    [Guid("AB36C612-6FCE-4013-8F3F-59BE26DC387C")]
    [Instances(typeof(UANodeIdParser))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class UANodeIdParser :
        Info,
        _UANodeIdParser,
        IUANodeIdParser
    {
        /// <summary>
        /// The standard namespace URI for OPC UA namespace.
        /// </summary>
        public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

        /// <summary>
        /// Hexadecimal digits.
        /// </summary>
        private const string HexDigits = "0123456789ABCDEF";

        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        public UANodeIdParser()
          : this(StandardNamespaceUriString)
        {
        }

        /// <summary>Constructor.</summary>
        /// <param name="defaultNamespaceUriString">The default namespace to be used if no namespace is specified
        /// in the input string.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings",
            MessageId = "0#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "string")]
        public UANodeIdParser([CanBeNull] string defaultNamespaceUriString)
        {
            // A null value is accepted, because the property is annotated with ValidValue(null).
            // Equality and hashing both handle a null namespace.
            DefaultNamespaceUriString = defaultNamespaceUriString;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeIdParser">A source instance to copy properties from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once SuggestBaseTypeForParameter
        public UANodeIdParser([NotNull] UANodeIdParser nodeIdParser)
            : this(nodeIdParser.DefaultNamespaceUriString)
        {
            // This check runs only after the chained constructor has already dereferenced the
            // argument. A null source therefore fails inside the initializer before this line is
            // reached.
            ContractUtils.RequiresNotNull(nodeIdParser, nameof(nodeIdParser));
        }

        /// <summary>
        /// Constructor for de-serialization.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UANodeIdParser([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base deserialization constructor restores the base state; the namespace is
            // read here.
            ContractUtils.RequiresNotNull(info, nameof(info));
            DefaultNamespaceUriString = info.GetString("DefaultNamespaceUriString");
        }

        #endregion

        #region Class properties

        /// <summary>
        /// The default, standard instance of this class ("singleton").
        /// </summary>
        [NotNull]
        public static UANodeIdParser Standard
        {
            // Each call builds a new instance, so callers can change the result without affecting
            // anyone else. Two results compare equal through ==, but they are different
            // references.
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeIdParser>();
                return new UANodeIdParser();
            }
        }

        #endregion

        #region "operator" methods

        /// <summary>
        /// Determines whether two UANodeIdParser instances are equal.
        /// </summary>
        /// <param name="left">The left-side object.</param>
        /// <param name="right">The right-side object.</param>
        /// <returns>True if instances are equal; False otherwise.</returns>
        public static bool operator ==([CanBeNull] UANodeIdParser left, [CanBeNull] UANodeIdParser right)
        {
            // Calls the static object.Equals, which returns true when both are null and false when
            // only one is. Otherwise it dispatches to the override, so null operands never throw.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two UANodeIdParser instances are not equal.
        /// </summary>
        /// <param name="left">The left-side object.</param>
        /// <param name="right">The right-side object.</param>
        /// <returns>True if instances are not equal; False otherwise.</returns>
        public static bool operator !=([CanBeNull] UANodeIdParser left, [CanBeNull] UANodeIdParser right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The default namespace to be used if no namespace is specified in the input string.
        /// </summary>
        [DataMember]
        [DefaultValue(StandardNamespaceUriString)]
        [Description("The default namespace to be used if no namespace is specified in the input string.")]
        [PropertyBehavior(true)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string DefaultNamespaceUriString { get; set; }

        #endregion

        #region Overridden methods and operators

        /// <summary>
        /// Determines whether this instance and another specific object are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if instances are equal; False otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on DefaultNamespaceUriString. The exact type check keeps the
            // comparison symmetric with other Info-derived types.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UANodeIdParser) obj);
        }

        /// <summary>
        /// Determines whether this instance and another specific object are equal.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>True if instances are equal; False otherwise.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UANodeIdParser other)
        {
            if (other is null)
                return false;
            // Uses an ordinal, case-sensitive comparison, so namespace URIs that differ only in
            // letter case are unequal. Two null namespaces are equal.
            return
                string.Equals(DefaultNamespaceUriString, other.DefaultNamespaceUriString);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals. A null namespace hashes to 0, and equal strings
            // give equal hashes.
            return DefaultNamespaceUriString?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Returns a new parser created by the copy constructor. The only state is an immutable
            // string, so sharing the reference is enough.
            return DeepClone();
        }


        /// <summary>
        /// Populates the <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">Description of the source and destination of the specified serialized stream.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, then the namespace under the key
            // "DefaultNamespaceUriString". Renaming that key breaks round-tripping of data written
            // earlier.
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);  // base class function
            info.AddValue("DefaultNamespaceUriString", DefaultNamespaceUriString);
        }
        #endregion

        #region _IParser Members

        string _UANodeIdParser.DisplayString
        {
            get
            {
                // COM clients receive the same text as ToString, which is inherited from Info.
                return ToString();
            }
        }


        #endregion

        #region IComInteropable Members

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object _UANodeIdParser.Clone()
        {
            // Same behavior as the public Clone. It is exposed explicitly so COM clients get an
            // object through the interface.
            return DeepClone();
        }

        #endregion

        #region _IParser Members

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        StringParsingError _UANodeIdParser.TryParse(string s, out object nodeId)
        {
            // A null input from COM is turned into an empty string, so the typed TryParse never
            // receives null. The error object is then cast to the COM-visible type.
            UANodeId internalNodeId;
            IStringParsingError result = TryParse(s ?? "", out internalNodeId);
            nodeId = internalNodeId;
            return (StringParsingError) result;
        }

        #endregion

        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UANodeIdParser DeepClone()
        {
            // Copies through the copy constructor, so the clone equals the original under Equals.
            ContractUtils.EnsuresNotNullResult<UANodeIdParser>();
            return new UANodeIdParser(this);
        }

        // Implemented explicitly so COM clients can get the runtime type.
        Type _UANodeIdParser.GetType()
        {
            return GetType();
        }
    }
}
