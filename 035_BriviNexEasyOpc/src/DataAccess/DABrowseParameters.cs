using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable once IdentifierTypo
    /// <summary>
    /// OPC Data Access node browsing filter parameters.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_DABrowseParameters))]
    [ComVisible(true)]
    [Description("Contains filtering conditions for OPC Data Access node browsing.")]
    [Designable]
    [Guid("662D7CC7-E83C-462E-90B4-6B4351466A5A")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DABrowseParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(DABrowseParameters))]
    [KnownType(typeof(DAAccessRight))]
    [KnownType(typeof(DABrowseFilter))]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // ReSharper disable once IdentifierTypo
    public sealed class DABrowseParameters : Parameters, _DABrowseParameters, ICloneable
    {
        #region Constants and Static fields

        /// <summary>
        /// Default value for <see cref="BrowseFilter"/> property.
        /// </summary>
        public const DABrowseFilter DefaultBrowseFilter = DABrowseFilter.All;

        /// <summary>
        /// Default value for <see cref="ElementNameFilter"/> property.
        /// </summary>
        public const string DefaultElementNameFilter = "";

        /// <summary>
        /// Default value for <see cref="VendorFilter"/> property.
        /// </summary>
        public const string DefaultVendorFilter = "";

        #endregion

        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _elementNameFilter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _vendorFilter;

        #endregion

        /// <summary>
        /// Creates an instance of the class.
        /// </summary>
        public DABrowseParameters()
            : this(DABrowseFilter.All, "", "", DefaultDataTypeFilter, DefaultAccessRightsFilter)
        {
        }

        /// <summary>
        /// Creates an instance of the class with specific data.
        /// </summary>
        /// <param name="browseFilter">See the <see cref="BrowseFilter"/> property.</param>
        /// <param name="elementNameFilter">See the <see cref="ElementNameFilter"/> property.</param>
        /// <param name="vendorFilter">See the <see cref="VendorFilter"/> property.</param>
        /// <param name="dataTypeFilter">See the <see cref="DataTypeFilter"/> property.</param>
        /// <param name="accessRightsFilter">See the <see cref="AccessRightsFilter"/> property.</param>
        // ReSharper disable once TooManyDependencies
        public DABrowseParameters(
            DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter,
            [NotNull] VarType dataTypeFilter, [NotNull] DAAccessRight accessRightsFilter)
        {
            // Every argument is validated before any property is set, so a failing check leaves
            // nothing half assigned. All the shorter constructors chain here, which makes this the
            // single place where the rules are enforced.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
            ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
            // A data type that fails DAUtilities.ValidateDataType is rejected here, before any
            // assignment.
            DAUtilities.ValidateDataType(dataTypeFilter, nameof(dataTypeFilter));
            ContractUtils.RequiresNotNull(accessRightsFilter, nameof(accessRightsFilter));
            // BrowseFilter is an enum and gets no check here; the ValidValue attributes on the
            // property list the values it is expected to take.
            BrowseFilter = browseFilter;
            ElementNameFilter = elementNameFilter;
            VendorFilter = vendorFilter;
            DataTypeFilter = dataTypeFilter;
            AccessRightsFilter = accessRightsFilter;
        }

        /// <summary>
        /// Creates an instance of the class with specific data.
        /// </summary>
        /// <param name="browseFilter">See the <see cref="BrowseFilter"/> property.</param>
        /// <param name="elementNameFilter">See the <see cref="ElementNameFilter"/> property.</param>
        /// <param name="vendorFilter">See the <see cref="VendorFilter"/> property.</param>
        /// <param name="dataTypeFilter">See the <see cref="DataTypeFilter"/> property.</param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter,
            [NotNull] string vendorFilter, [NotNull] VarType dataTypeFilter)
            : this(browseFilter, elementNameFilter, vendorFilter, dataTypeFilter, DefaultAccessRightsFilter)
        {
            // These checks repeat the ones in the chained constructor. Because the chained
            // constructor runs first, it is that constructor that actually rejects bad input.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
            ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
            DAUtilities.ValidateDataType(dataTypeFilter, nameof(dataTypeFilter));
        }

        /// <summary>
        /// Creates an instance of the class with specific data.
        /// </summary>
        /// <param name="browseFilter">See the <see cref="BrowseFilter"/> property.</param>
        /// <param name="elementNameFilter">See the <see cref="ElementNameFilter"/> property.</param>
        /// <param name="vendorFilter">See the <see cref="VendorFilter"/> property.</param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter,
            [NotNull] string vendorFilter)
            : this(browseFilter, elementNameFilter, vendorFilter, DefaultDataTypeFilter, DefaultAccessRightsFilter)
        {
            // Repeats the chained constructor's null checks; data type and access rights come from
            // the defaults, so they need no check.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
            ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        }

        /// <summary>
        /// Creates an instance of the class with specific data.
        /// </summary>
        /// <param name="browseFilter">See the <see cref="BrowseFilter"/> property.</param>
        /// <param name="elementNameFilter">See the <see cref="ElementNameFilter"/> property.</param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter)
            : this(browseFilter, elementNameFilter, "", DefaultDataTypeFilter, DefaultAccessRightsFilter)
        {
            // The vendor filter is fixed to the empty string, meaning "no filtering", so only the
            // element name needs a check.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
        }

        /// <summary>
        /// Creates an instance of the class with specific data.
        /// </summary>
        /// <param name="browseFilter">See the <see cref="BrowseFilter"/> property.</param>
        public DABrowseParameters(DABrowseFilter browseFilter)
            : this(browseFilter, "", "", DefaultDataTypeFilter, DefaultAccessRightsFilter)
        {
        }

        /// <summary>
        /// Creates an instance of the class with another object's data.
        /// </summary>
        /// <param name="browseParameters">A copy source.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DABrowseParameters([NotNull] DABrowseParameters browseParameters)
            : this(
                browseParameters.BrowseFilter, browseParameters.ElementNameFilter, browseParameters.VendorFilter,
                browseParameters.DataTypeFilter, browseParameters.AccessRightsFilter)
        {
            // These checks run only after the chained constructor has already read every property
            // of browseParameters. A null source therefore fails during that read, before this
            // check is reached.
            ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
            Contract.Requires(DAUtilities.IsValidDataType(browseParameters.DataTypeFilter));
            Contract.Requires(browseParameters.ElementNameFilter != null);
            Contract.Requires(browseParameters.VendorFilter != null);
            Contract.Requires(browseParameters.AccessRightsFilter != null);
        }

        /// <summary>
        /// Initializes a new instance of the class with serialized data. Needed for some serialization techniques that do not use the standard serialization constructor.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        private DABrowseParameters(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base serialization constructor restores its own data; the five values stored by
            // GetObjectData are read back here.
            ContractUtils.RequiresNotNull(info, nameof(info));
            BrowseFilter = (DABrowseFilter)info.GetValue("BrowseFilter", typeof(DABrowseFilter));
            ElementNameFilter = info.GetString("ElementNameFilter");
            VendorFilter = info.GetString("VendorFilter");
            DataTypeFilter = (VarType)info.GetValue("DataTypeFilter", typeof(VarType));
            AccessRightsFilter = (DAAccessRight)info.GetValue("AccessRightsFilter", typeof(DAAccessRight));
        }

        #region Public Static Properties

        /// <summary>
        /// The default access rights filter, i.e., no filter.
        /// </summary>
        [NotNull]
        // ReSharper disable once IdentifierTypo
        public static DAAccessRight DefaultAccessRightsFilter
        {
            // A new DAAccessRight.None is returned on each read. Equality and
            // ShouldSerializeAccessRightsFilter rely on DAAccessRight's == operator, not on
            // reference identity.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                return DAAccessRight.None;
            }
        }

        /// <summary>
        /// The default data type filter, i.e., no filter.
        /// </summary>
        [NotNull]
        public static VarType DefaultDataTypeFilter
        {
            // VarType.Empty stands for no data type filtering. ShouldSerializeDataTypeFilter and
            // the XML writer compare against this value.
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                return VarType.Empty;
            }
        }

        /// <summary>
        /// Empty browse filter, i.e., that which equals to the filter created by the default constructor.
        /// </summary>
        [NotNull]
        // ReSharper disable once IdentifierTypo
        public static DABrowseParameters Empty
        {
            // A fresh instance is built on every read, because the class is mutable. Changing one
            // returned Empty can never alter another.
            get
            {
                ContractUtils.EnsuresNotNullResult<DABrowseParameters>();
                return new DABrowseParameters();
            }
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Tells whether <paramref name="nodeFilter1"/> and <paramref name="nodeFilter2"/> are equal.
        /// </summary>
        /// <param name="nodeFilter1">The first filter.</param>
        /// <param name="nodeFilter2">The second filter.</param>
        /// <returns><b>True</b> if the filters are equal, otherwise <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] DABrowseParameters nodeFilter1,
            [CanBeNull] DABrowseParameters nodeFilter2)
        {
            // Reference check first: two nulls, or the same instance, are equal without calling
            // Equals. The null check after it keeps Equals from receiving a null argument.
            if (ReferenceEquals(nodeFilter1, nodeFilter2))
                return true;
            if (ReferenceEquals(null, nodeFilter1) || ReferenceEquals(null, nodeFilter2))
                return false;
            // Calls the private strongly typed Equals, which compares all five properties by
            // value.
            return nodeFilter1.Equals(nodeFilter2);
        }

        /// <summary>
        /// Tells whether <paramref name="nodeFilter1"/> and <paramref name="nodeFilter2"/> are not equal.
        /// </summary>
        /// <param name="nodeFilter1">The first filter.</param>
        /// <param name="nodeFilter2">The second filter.</param>
        /// <returns><b>True</b> if the filters are not equal, otherwise <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] DABrowseParameters nodeFilter1,
            [CanBeNull] DABrowseParameters nodeFilter2)
        {
            // Defined through == so that the two operators can never disagree.
            return !(nodeFilter1 == nodeFilter2);
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </summary>
        [DataMember]
        [DefaultValue(DABrowseFilter.All)]
        [Description("Specifies which subset of browse elements to return (branches, leaves, or both).")]
        [PropertyBehavior(true)]
        [ValidValue(DABrowseFilter.All)]
        [ValidValue(DABrowseFilter.Branches)]
        [ValidValue(DABrowseFilter.Flat)]
        [ValidValue(DABrowseFilter.Leaves)]
        [ValidValue(DABrowseFilter.None)]
        public DABrowseFilter BrowseFilter { get; set; }

        /// <summary>
        /// A string filter that the element name must match (empty string for no filtering).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultElementNameFilter)]
        [Description("A wildcard string to filter the returned element names (empty string for no filtering).")]
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        // ReSharper disable once IdentifierTypo
        public string ElementNameFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _elementNameFilter;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _elementNameFilter = value;
            }
        }

        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultVendorFilter)]
        [Description("A server specific filter string (empty string for no filtering).")]
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public string VendorFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _vendorFilter;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _vendorFilter = value;
            }
        }

        /// <summary>
        /// Specifies to only return nodes of certain data type. Use Empty for no filtering.
        /// </summary>
        [DataMember]
        [Description("Specifies to only return nodes of certain data type. Use Empty for no filtering.")]
        [ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public VarType DataTypeFilter { get; set; }

        /// <summary>
        /// Specifies to only return nodes with certain access rights. Use None for no filtering.
        /// </summary>
        [Description("Specifies to only return nodes with certain access rights. Use None for no filtering.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        // ReSharper disable once IdentifierTypo
        public DAAccessRight AccessRightsFilter { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, <b>false</b>.
        /// </returns>
        /// <param name="obj">Another object to compare to. </param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            // Compares exact runtime types rather than using "is". Equals(object) therefore
            // matches only another DABrowseParameters and never an object of a different type that
            // merely converts.
            if (GetType() != obj.GetType())
                return false;
            var objects = (DABrowseParameters) obj;
            return Equals(objects);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the same five values that Equals compares, so equal instances always hash
            // alike. XOR is symmetric, so swapping the two string values gives the same hash.
            // Identical strings in both fields cancel each other out.
            return
                BrowseFilter.GetHashCode() ^ ElementNameFilter.GetHashCode() ^ VendorFilter.GetHashCode() ^
                DataTypeFilter.GetHashCode() ^ AccessRightsFilter.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            // The copy constructor copies the five property values; the two filter strings are
            // immutable, so sharing them between copies is harmless.
            return new DABrowseParameters(this);
        }

        /// <summary>
        /// When implemented in a derived class, populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param><param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its data first; the five values below are then stored under
            // their property names.
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These keys are the property names and are read back by name, so renaming a key
            // breaks data that has already been serialized.
            info.AddValue("BrowseFilter", BrowseFilter);
            info.AddValue("ElementNameFilter", ElementNameFilter);
            info.AddValue("VendorFilter", VendorFilter);
            info.AddValue("DataTypeFilter", DataTypeFilter);
            info.AddValue("AccessRightsFilter", AccessRightsFilter);
        }

        #endregion

        #region Explicitly Implemented Interface Properties

        string _DABrowseParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The COM interface exposes the inherited DisplayString as is.
                return DisplayString;
            }
        }

        string _DABrowseParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Goes through the _Parameters interface so that the base class implementation
                // supplies the value.
                return ((_Parameters) this).StandardName;
            }

            // The value is passed on unchanged; any validation is up to the _Parameters
            // implementation.
            set { ((_Parameters) this).StandardName = value; }
        }

        string _DABrowseParameters.ElementNameFilter
        {
            get { return ElementNameFilter; }
            // Null from a COM client is mapped to the empty string here, because the public
            // ElementNameFilter setter rejects null and empty already means "no filtering"
            // (DefaultElementNameFilter).
            set { ElementNameFilter = value ?? ""; }
        }

        string _DABrowseParameters.VendorFilter
        {
            get { return VendorFilter; }
            // Same mapping as ElementNameFilter: a null from COM becomes the empty string, so the
            // non-null invariant holds and the filter stays "no filtering".
            set { VendorFilter = value ?? ""; }
        }

        #endregion

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // All elements are written and read in the schema namespace. Reader and writer
                // must use the same namespace, or every element falls back to its default.
                return XmlSchema.XmlNs;
            }
        }

        #endregion

        private bool Equals([NotNull] DABrowseParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // ReSharper disable once ArrangeRedundantParentheses
            return
                (BrowseFilter == other.BrowseFilter) && (ElementNameFilter == other.ElementNameFilter) &&
                (VendorFilter == other.VendorFilter) && (DataTypeFilter == other.DataTypeFilter) &&
                (AccessRightsFilter == other.AccessRightsFilter);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These are the only fields enforced by the invariant; both filter strings are never
            // null, with the empty string meaning no filtering.
            Contract.Invariant(_elementNameFilter != null);
            Contract.Invariant(_vendorFilter != null);
        }

        #region Protected Instance Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));
            // The base class elements are read first. This order must match WriteXmlElement,
            // because the reader walks through the elements in sequence.
            base.ReadXmlElement(reader);
            // A missing element is given its default value. This lets the writer skip any value
            // equal to its default, and an absent element still yields the same instance.
            BrowseFilter = reader.ReadElementContentAsEnumWithDefault(
                localName: nameof(BrowseFilter), ns: XmlNs, defaultValue: DefaultBrowseFilter);
            ElementNameFilter = reader.ReadElementContentAsStringWithDefault(
                localName: nameof(ElementNameFilter), ns: XmlNs, defaultValue: DefaultElementNameFilter);
            VendorFilter = reader.ReadElementContentAsStringWithDefault(
                localName: nameof(VendorFilter), ns: XmlNs, defaultValue: DefaultVendorFilter);
            // The data type filter is deserialized as a complex object, not as element text.
            DataTypeFilter = reader.DeserializeWithDefault<VarType>(
                localName: nameof(DataTypeFilter), ns: XmlNs, defaultValue: DefaultDataTypeFilter);
            AccessRightsFilter = reader.DeserializeWithDefault<DAAccessRight>(
                localName: nameof(AccessRightsFilter), ns: XmlNs, defaultValue: DefaultAccessRightsFilter);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));
            // Base class elements are written first, then the properties in the same order
            // ReadXmlElement reads them. Reordering either method alone breaks round-tripping.
            base.WriteXmlElement(writer);
            // A value equal to its default is not written. For example, a filter where only
            // VendorFilter is non-empty produces a single VendorFilter element.
            writer.WriteElementStringAsEnumWithDefault(
                localName: nameof(BrowseFilter), ns: XmlNs,
                value: BrowseFilter, defaultValue: DefaultBrowseFilter);
            writer.WriteElementStringWithDefault(
                localName: nameof(ElementNameFilter), ns: XmlNs,
                value: ElementNameFilter, defaultValue: DefaultElementNameFilter);
            writer.WriteElementStringWithDefault(
                localName: nameof(VendorFilter), ns: XmlNs,
                value: VendorFilter, defaultValue: DefaultVendorFilter);
            writer.SerializeWithDefault(
                localName: nameof(DataTypeFilter), ns: XmlNs,
                value: DataTypeFilter, defaultValue: DefaultDataTypeFilter);
            writer.SerializeWithDefault(
                localName: nameof(AccessRightsFilter), ns: XmlNs,
                value: AccessRightsFilter, defaultValue: DefaultAccessRightsFilter);
        }

        #endregion

        #region Private Instance Methods

        // Reset methods below are called from IDE. Suppress R# warning.
        // ReSharper disable once UnusedMember.Local
        private void ResetAccessRightsFilter()
        {
            // The designer calls this Reset method by naming convention, to restore the default
            // access rights filter.
            AccessRightsFilter = DefaultAccessRightsFilter;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeAccessRightsFilter()
        {
            // Tells the designer to persist the access rights filter only when it differs from
            // None.
            return AccessRightsFilter != DefaultAccessRightsFilter;
        }

        // ReSharper disable once UnusedMember.Local
        private void ResetDataTypeFilter()
        {
            DataTypeFilter = DefaultDataTypeFilter;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeDataTypeFilter()
        {
            // Tells the designer to persist the data type filter only when it differs from Empty.
            return DataTypeFilter != DefaultDataTypeFilter;
        }

        Type _DABrowseParameters.GetType()
        {
            // Gives COM clients the runtime type through the interface.
            return GetType();
        }

        #endregion
    }
}
