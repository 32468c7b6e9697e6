using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    /// <summary>
    /// A parser for OPC-UA qualified names.
    /// </summary>
    /// <remarks>
    /// <para>Threading: <b>Safe for multithreaded operations</b>.</para>
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAQualifiedNameParser))]
    [ComVisible(true)]
    [Description("A parser for OPC-UA qualified names.")]
    [Designable]
    [Guid("5C8C6E25-2D58-41E2-9E05-C0D6568AB138")]
    [Instances(typeof(UAQualifiedNameParser))]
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
    public sealed partial class UAQualifiedNameParser :
        Info,
        _UAQualifiedNameParser,
        IUAQualifiedNameParser
    {
        /// <summary>
        /// The standard namespace URI for OPC UA namespace.
        /// </summary>
        public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAQualifiedNameParser()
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
        public UAQualifiedNameParser([CanBeNull] string defaultNamespaceUriString)
        {
            // A null value is accepted, because the property is annotated with ValidValue(null).
            // Equality and hashing both handle a null namespace.
            DefaultNamespaceUriString = defaultNamespaceUriString;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="qualifiedNameParser">A source instance to copy properties from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once SuggestBaseTypeForParameter
        public UAQualifiedNameParser([NotNull] UAQualifiedNameParser qualifiedNameParser)
            : this(qualifiedNameParser.DefaultNamespaceUriString)
        {
            // This check runs only after the chained constructor has already read the argument's
            // property. A null argument therefore fails before this line.
            ContractUtils.RequiresNotNull(qualifiedNameParser, nameof(qualifiedNameParser));
        }

        /// <summary>
        /// Constructor for de-serialization.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAQualifiedNameParser([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The namespace is read back under the key written by GetObjectData.
            ContractUtils.RequiresNotNull(info, nameof(info));
            DefaultNamespaceUriString = info.GetString("DefaultNamespaceUriString");
        }

        #endregion

        #region Class properties

        /// <summary>
        /// The default, standard instance of this class ("singleton").
        /// </summary>
        [NotNull]
        public static UAQualifiedNameParser Standard
        {
            // Each call builds a new instance, so changes made through one result are not seen
            // through another.
            get
            {
                ContractUtils.EnsuresNotNullResult<UAQualifiedNameParser>();
                return new UAQualifiedNameParser();
            }
        }

        #endregion

        #region "operator" methods

        /// <summary>
        /// Determines whether two UAQualifiedNameParser instances are equal.
        /// </summary>
        /// <param name="left">The left-side object.</param>
        /// <param name="right">The right-side object.</param>
        /// <returns>True if instances are equal; False otherwise.</returns>
        public static bool operator ==([CanBeNull] UAQualifiedNameParser left, [CanBeNull] UAQualifiedNameParser right)
        {
            // Calls the static object.Equals, which returns true when both are null and false when
            // only one is. Otherwise it dispatches to the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two UAQualifiedNameParser instances are not equal.
        /// </summary>
        /// <param name="left">The left-side object.</param>
        /// <param name="right">The right-side object.</param>
        /// <returns>True if instances are not equal; False otherwise.</returns>
        public static bool operator !=([CanBeNull] UAQualifiedNameParser left, [CanBeNull] UAQualifiedNameParser right)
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
            // comparison symmetric.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAQualifiedNameParser) obj);
        }

        /// <summary>
        /// Determines whether this instance and another specific object are equal.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>True if instances are equal; False otherwise.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAQualifiedNameParser other)
        {
            if (other is null)
                return false;
            // Uses an ordinal, case-sensitive comparison, and two null namespaces are equal.
            return
                string.Equals(DefaultNamespaceUriString, other.DefaultNamespaceUriString);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals. A null namespace hashes to 0.
            return DefaultNamespaceUriString?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Returns a new parser that equals this one.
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
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, then the namespace under the key
            // "DefaultNamespaceUriString". That key must not change, or previously serialized data
            // will no longer load.
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);  // base class function
            info.AddValue("DefaultNamespaceUriString", DefaultNamespaceUriString);
        }
        #endregion

        #region _IParser Members

        string _UAQualifiedNameParser.DisplayString
        {
            // COM clients receive the same text as ToString.
            get { return ToString(); }
        }

        #endregion

        #region _IParser Members

        _StringParsingError _UAQualifiedNameParser.TryParse(string s, out object qualifiedName)
        {
            UAQualifiedName internalQualifiedName;
            // A null input from COM is turned into an empty string before parsing. The typed
            // result is then boxed into the out object.
            IStringParsingError result = TryParse(s ?? "", out internalQualifiedName);
            qualifiedName = internalQualifiedName;
            return (_StringParsingError) result;
        }

        #endregion

        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAQualifiedNameParser DeepClone()
        {
            // Copies through the copy constructor, so the clone equals the original.
            ContractUtils.EnsuresNotNullResult<UAQualifiedNameParser>();
            return new UAQualifiedNameParser(this);
        }

        // Implemented explicitly so COM clients can get the runtime type.
        Type _UAQualifiedNameParser.GetType()
        {
            return GetType();
        }
    }
}
