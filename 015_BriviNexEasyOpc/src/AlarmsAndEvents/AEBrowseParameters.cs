using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains filtering conditions for OPC Alarms&amp;Events node browsing.
    /// </summary>
    /// <remarks>
    ///	<para>See 'OPC Alarms&amp;Events specificiation' 4.3 GetAreas, 4.4 BrowseEventAreas,
    /// 4.6 CreateAreaBrowser for relevant details about the meaning and behavior of the
    /// filter members.</para>
    ///	<para>The type is serializable using the default .NET serialization methods.</para>
	/// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("138AA4DD-01EF-487F-8385-6A42F7ACA3F6")]
    [ComDefaultInterface(typeof(_AEBrowseParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains filtering conditions for OPC Alarms&Events node browsing.")]
    [DisplayName("OPC-A&E Browse Parameters")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TestOption("UnequalTest", false)]  // Generation of unequal values may fail for some of the members
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEBrowseParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(AEBrowseParameters))]
    [MembersFrom(typeof(_Parameters))]
    [KnownType(typeof(AEBrowseFilter))]
    public sealed class AEBrowseParameters : Parameters,
        _AEBrowseParameters
    {

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class.
        /// </summary>
        public AEBrowseParameters()
            : this(DefaultBrowseFilter, DefaultVendorFilter)
        {
        }

        /// <summary>
        /// The default value of the 'BrowseFilter' property.
        /// </summary>
        public const AEBrowseFilter DefaultBrowseFilter = AEBrowseFilter.All;

        /// <summary>
        /// The default value of the 'VendorFilter' property.
        /// </summary>
        public const string DefaultVendorFilter = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class.
        /// </summary>
        /// <param name="browseFilter">BrowseFilter property value.</param>
        /// <param name="vendorFilter">VendorFilter property value.</param>
        public AEBrowseParameters(AEBrowseFilter browseFilter, [NotNull] string vendorFilter)
        {
            // This check is what keeps the never-null rule for _vendorFilter. BrowseFilter takes
            // any enum value without a check.
            Always.RequiresNotNull(vendorFilter, nameof(vendorFilter));

            BrowseFilter = browseFilter;
            // The field is assigned directly because the null check above has already run.
            _vendorFilter = vendorFilter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class.
        /// </summary>
        /// <param name="browseFilter">BrowseFilter property value.</param>
        public AEBrowseParameters(AEBrowseFilter browseFilter)
            : this(browseFilter, DefaultVendorFilter)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class from another instance.
        /// </summary>
        /// <param name="browseParameters">Instance of the <see cref="AEBrowseParameters"/> class
        /// to initialize values from.</param>
        public AEBrowseParameters([NotNull] AEBrowseParameters browseParameters)
            : this(Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).BrowseFilter,
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).VendorFilter)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEBrowseParameters"/> class from serialized data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        AEBrowseParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names must match those written in GetObjectData. The binary form stores no
            // namespace or order, so a rename on one side only breaks round-tripping.
            BrowseFilter = info.GetObject<AEBrowseFilter>("BrowseFilter");
            // The non-null read keeps the rule that the vendor filter is never null, even for
            // streams built by hand.
            _vendorFilter = info.GetStringNotNull("VendorFilter");
        }

        #endregion

        #region Static fields

        /// <summary>
        /// Gets default value of the 'AEBrowseParameters' class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AEBrowseParameters Default
        {
            get
            {
                // Each access builds a new instance, so a caller that changes the result does not
                // affect anyone else. Default and Empty compare equal but are never the same
                // object.
                return new AEBrowseParameters();
            }
        }

        /// <summary>
        /// Gets a new instance of a '<c>AEBrowseParameters</c>'
        /// with default filters.
        /// </summary>
        /// <remarks>
        /// Accessing this property results in a new object instance being created.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AEBrowseParameters Empty
        {
            get
            {
                // As with Default, every call returns a new instance holding All and "".
                return new AEBrowseParameters();
            }
        }

        #endregion

        #region Equality operators

        /// <summary>
        /// Returns true if two instances of the <see cref="AEBrowseParameters"/> class are equal.
        /// </summary>
        /// <param name="nodeFilter1">The first instance to compare.</param>
        /// <param name="nodeFilter2">The second instance to compare.</param>
        /// <returns>True if the two instances are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(nodeFilter1, nodeFilter2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)nodeFilter1 == null) || ((object)nodeFilter2 == null))
            {
                return false;
            }

            // Both arguments are non-null here, so the private overload, which takes non-null
            // arguments, can be reached through Equals(object).
            return nodeFilter1.Equals(nodeFilter2);
        }

        /// <summary>
        /// Returns true if two instances of the <see cref="AEBrowseParameters"/> class are not equal.
        /// </summary>
        /// <param name="nodeFilter1">The first instance to compare.</param>
        /// <param name="nodeFilter2">The second instance to compare.</param>
        /// <returns>True if the two instances are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
        {
            // This is defined through == so that the two operators can never disagree.
            return !(nodeFilter1 == nodeFilter2);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies which subset of browse elements to return (areas, sources, or both).
        /// </summary>
        /// <remarks>
        ///	<para>See 'OPC Alarms&amp;Events specificiation' 4.3 GetAreas, 4.4 BrowseEventAreas,
        /// 4.6 CreateAreaBrowser for relevant details about the meaning and behavior of the
        /// filter members.</para>
		/// </remarks>
        [DataMember, DefaultValue(AEBrowseFilter.All)]
        [Description("Specifies which subset of browse elements to return (areas, sources, or both).")]
        [DisplayName("Browse Filter")]
        [PropertyBehavior(true)]
        [ValidValue(AEBrowseFilter.NoFilter)]
        [ValidValue(AEBrowseFilter.All)]
        [ValidValue(AEBrowseFilter.Areas)]
        [ValidValue(AEBrowseFilter.Sources)]
        public AEBrowseFilter BrowseFilter { get; set; }

        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>
        /// <remarks>
        ///	<para>See 'OPC Alarms&amp;Events specificiation' 4.3 GetAreas, 4.4 BrowseEventAreas,
        /// 4.6 CreateAreaBrowser for relevant details about the meaning and behavior of the
        /// filter members.</para>
		/// </remarks>
        /// <exception cref="ArgumentNullException">
        /// Trying to set <c>value</c> that is a <c>null</c> reference.
        /// </exception>
        [DataMember, DefaultValue("")] // Server defined format of the filter string.
        [NotNull]
        [Description("A server specific filter string (empty string for no filtering).")]
        [DisplayName("Vendor Filter")]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValue("*")]
        [ValidValue("aFilter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string VendorFilter
        {
            get
            {
                return _vendorFilter;
            }
            set
            {
                // This keeps the rule that _vendorFilter is never null. Equals, GetHashCode and
                // GetObjectData rely on it and dereference or store the value without checking.
                Always.RequiresNotNull(value, nameof(value));
                _vendorFilter = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _vendorFilter;

        #endregion

        #region 'Object' overrides

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The exact-type check rejects null and every other type before the cast, so the cast
            // below cannot throw. Because the class is sealed, this amounts to "obj is an
            // AEBrowseParameters".
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            var other = (AEBrowseParameters)obj;
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="AEBrowseParameters"/>.
        /// </returns>
        public override int GetHashCode()
		{
            // Equal instances must give equal hashes. Equals compares exactly these two
            // properties, so the hash is built from the same two. VendorFilter is never null, so
            // this call cannot fail.
            return BrowseFilter.GetHashCode() ^ VendorFilter.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a new, separate AEBrowseParameters, so changes to the copy do
            // not reach this instance.
            return DeepClone();
        }

        #endregion

        #region ISerializable members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">Destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><c>info</c> is <c>null</c>.</exception>
        /// <exception cref="SerializationException"><see cref="Type"/> is not serializable.</exception>
        /// <exception cref="SecurityException">The caller doesn't have the required permission.</exception>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is added first under its own keys. The keys below must not clash with the
            // base keys and must match the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("BrowseFilter", BrowseFilter);
            info.AddValue("VendorFilter", VendorFilter);
        }

        #endregion

        #region Explicit _AEBrowseParameters implementations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEBrowseParameters.DisplayString
        {
            get
            {
                // The COM display text is whatever ToString returns for this instance.
                return ToString();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEBrowseParameters.StandardName
        {
            // Both get and set go through the base class's explicit _Parameters implementation, so
            // COM and .NET callers see the same StandardName.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEBrowseParameters.VendorFilter
        {
            get { return VendorFilter; }
            // COM callers may pass a null string, so here null is mapped to the default empty
            // filter. The public setter throws on null instead.
            set { VendorFilter = value ?? DefaultVendorFilter; }
        }

        Type _AEBrowseParameters.GetType()
        {
            // COM clients get the runtime type through this interface member. It returns the same
            // Type as object.GetType.
            return base.GetType();
        }

        #endregion

        #region XML serialization

        /// <summary>
        /// Copies the entire content of an XML element that corresponds to the <see cref="Parameters"/> class
        /// from the current XML stream position of an <see cref="XmlReader"/>
        /// and advances the reader position to the next element.
        /// </summary>
        /// <param name="reader">An XmlReader object that maintains the serialized information.
        /// The reader must be positioned on an element.
        /// </param>
        /// <exception cref="ArgumentNullException"><c>reader</c> is <c>null</c>.</exception>
        /// <exception cref="XmlException">The element being read is something different from the
        /// expected element.</exception>
        /// <exception cref="XmlException">Unexpected end-of-file encountered.</exception>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read first because the elements appear in the same order
            // WriteXmlElement emits them. Reordering either method alone breaks reading.
            base.ReadXmlElement(reader);
            // A missing element yields All, which equals DefaultBrowseFilter. The fallback here,
            // the one in WriteXmlElement and the constant must stay in step.
            BrowseFilter = reader.ReadElementContentAsEnumWithDefault<AEBrowseFilter>("BrowseFilter",
                XmlNs, AEBrowseFilter.All);
            // This assigns through the property, so a null value would throw. The empty-string
            // fallback means a missing element never gets that far.
            VendorFilter = reader.ReadElementContentAsStringWithDefault("VendorFilter",
                XmlNs, DefaultVendorFilter);
        }

        /// <summary>
        /// Writes an XML element that corresponds the given instance
        /// to the <see cref="XmlWriter"/> and advances the writer position.
        /// </summary>
        /// <param name="writer">The XmlWriter to write the XML to.</param>
        /// <exception cref="ArgumentNullException"><c>writer</c> is <c>null</c>.</exception>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The same defaults as in ReadXmlElement are passed, so reading the output back gives
            // the same values, for example BrowseFilter All and VendorFilter "".
            writer.WriteElementStringAsEnumWithDefault("BrowseFilter", XmlNs,
                (Enum)BrowseFilter, (Enum)AEBrowseFilter.All);
            writer.WriteElementStringWithDefault("VendorFilter", XmlNs,
                VendorFilter, DefaultVendorFilter);
        }

        #endregion

        #region Private properties

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            get
            {
                // Reading and writing both take their namespace from here, so elements are always
                // written and looked up under the same data-contract namespace.
                return ObjectUtilities.DataContractStaticNamespace<AEBrowseParameters>(this);
            }
        }

		#endregion

		#region Private methods

        [NotNull]
        private AEBrowseParameters DeepClone()
        {
            // The copy constructor copies BrowseFilter and VendorFilter. Strings are immutable, so
            // sharing the same VendorFilter reference is enough for a deep copy.
            return new AEBrowseParameters(this);
        }

        private bool Equals([NotNull] AEBrowseParameters other)
        {
            // Only BrowseFilter and VendorFilter take part in the comparison. The string
            // comparison is ordinal and case-sensitive, so "aFilter" and "AFILTER" are unequal.
            return (other.BrowseFilter == BrowseFilter) &&
                (other.VendorFilter == VendorFilter);
        }

        #endregion

        #region Conditional validation support

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

    }
}
