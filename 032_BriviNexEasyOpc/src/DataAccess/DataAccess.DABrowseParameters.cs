using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Resources.Strings;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.DataAccess.ComTypes;


namespace BriviNex.EasyOpc.DataAccess
{
    #region Type Definition

    /// <summary>
    /// Contains filtering conditions for OPC Data Access node browsing.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true), Guid("662D7CC7-E83C-462E-90B4-6B4351466A5A")]
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_DABrowseParameters))]
    [KnownType(typeof(DAAccessRight))]
    [KnownType(typeof(DABrowseFilter))]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [InstancesAttribute("BriviNex.EasyOpcFactory.DataAccess.DABrowseParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute(typeof(DABrowseParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Contains filtering conditions for OPC Data Access node browsing.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class DABrowseParameters : Parameters, _DABrowseParameters
    #endregion
    {
        #region Constants and Defaults

        // See https://msdn.microsoft.com/en-us/library/ms229042(v=vs.110).aspx about using static read-only props vs. consts.

        /// <summary>
        /// <see cref="DataAccess.DABrowseFilter"/>.<see cref="DataAccess.DABrowseFilter.All"/>.
        /// </summary>
        public const DABrowseFilter DefaultBrowseFilter = DABrowseFilter.All;

        /// <summary>
        /// <see langword="String"/>.<see cref="F:System.String.Empty"/>.
        /// </summary>
        public const string DefaultElementNameFilter = "";

        /// <summary>
        /// <see langword="String"/>.<see cref="F:System.String.Empty"/>.
        /// </summary>
        public const string DefaultVendorFilter = "";

        /// <summary>
        /// Gets the default value of the <see cref="AccessRightsFilter"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="AccessRightsFilter"/>.
        /// </value>
        [NotNull]
        // ReSharper disable once ConvertToAutoProperty
        public static DAAccessRight DefaultAccessRightsFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();

                // None is the "no filtering" value: items are returned regardless of access
                // rights.
                return DAAccessRight.None;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="DataTypeFilter"/>.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="DataTypeFilter"/>.
        /// </value>
        [NotNull]
        // ReSharper disable once ConvertToAutoProperty
        public static VarType DefaultDataTypeFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();

                // Empty is the "no filtering" value: items are returned regardless of data type.
                return VarType.Empty;
            }
        }

        /// <summary>
        /// Gets an instance with no values.
        /// </summary>
        [NotNull]
        public static DABrowseParameters Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DABrowseParameters>();

                // A new instance is created on every call, so a caller that changes the returned
                // object cannot affect what other callers get.
                return new DABrowseParameters();
            }
        }

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of this class, setting everything to default values.
        /// </summary>
        public DABrowseParameters()
            : this(DefaultBrowseFilter,
                DefaultElementNameFilter,
                DefaultVendorFilter,
                DABrowseParameters.DefaultDataTypeFilter,
                DABrowseParameters.DefaultAccessRightsFilter)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="browseFilter">
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </param>
        /// <param name="elementNameFilter">
        /// A wildcard string to filter the returned element names. Use empty string for no filtering.
        /// </param>
        /// <param name="vendorFilter">
        /// A server specific filter string. Use empty string for no fltering.
        /// </param>
        /// <param name="dataTypeFilter">
        /// Specifies to only return nodes of certain data type.
        /// Use <see cref="CommonVarType"/> <see cref="CommonVarType.Empty"/>
        /// to return all items regardless of data type.
        /// </param>
        /// <param name="accessRightsFilter">
        /// Specifies to only return nodes with certain access rights.
        /// Use <see cref="DAAccessRight.None"/> to return all items regardless of access rights.
        /// </param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter, [NotNull] VarType dataTypeFilter, [NotNull] DAAccessRight accessRightsFilter)
        {
            // All arguments are checked before any property is set. An invalid argument throws
            // ArgumentNullException, or the validator's exception for the data type, and no
            // instance is produced.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
            ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
            DAUtilities.ValidateDataType(dataTypeFilter, nameof(dataTypeFilter));
            ContractUtils.RequiresNotNull(accessRightsFilter, nameof(accessRightsFilter));

            // These assignments pass through the property setters. The two string setters check
            // for null again, which keeps the ObjectInvariant true from the end of construction.
            BrowseFilter = browseFilter;
            ElementNameFilter = elementNameFilter;
            VendorFilter = vendorFilter;
            DataTypeFilter = dataTypeFilter;
            AccessRightsFilter = accessRightsFilter;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="browseFilter">
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </param>
        /// <param name="elementNameFilter">
        /// A wildcard string to filter the returned element names. Use empty string for no filtering.
        /// </param>
        /// <param name="vendorFilter">
        /// A server specific filter string. Use empty string for no fltering.
        /// </param>
        /// <param name="dataTypeFilter">
        /// Specifies to only return nodes of certain data type.
        /// Use <see cref="CommonVarType"/> <see cref="CommonVarType.Empty"/>
        /// to return all items regardless of data type.
        /// </param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter, [NotNull] VarType dataTypeFilter)
            : this(browseFilter, elementNameFilter, vendorFilter, dataTypeFilter, DefaultAccessRightsFilter)
        {
            // The chained constructor has already validated these values. Repeating the checks
            // gives this overload its own preconditions for the contract checker.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
            ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
            DAUtilities.ValidateDataType(dataTypeFilter, nameof(dataTypeFilter));
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="browseFilter">
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </param>
        /// <param name="elementNameFilter">
        /// A wildcard string to filter the returned element names. Use empty string for no filtering.
        /// </param>
        /// <param name="vendorFilter">
        /// A server specific filter string. Use empty string for no fltering.
        /// </param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter)
           : this(browseFilter, elementNameFilter, vendorFilter, DefaultDataTypeFilter, DefaultAccessRightsFilter)
        {
            // Repeated here for the same reason as above: the checks act as this overload's own
            // stated preconditions.
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
            ContractUtils.RequiresNotNull(vendorFilter, nameof(vendorFilter));
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="browseFilter">
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </param>
        /// <param name="elementNameFilter">
        /// A wildcard string to filter the returned element names. Use empty string for no filtering.
        /// </param>
        public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter)
            : this(browseFilter, elementNameFilter, DefaultVendorFilter, DefaultDataTypeFilter, DefaultAccessRightsFilter)
        {
            ContractUtils.RequiresNotNull(elementNameFilter, nameof(elementNameFilter));
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="browseFilter">
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </param>
        public DABrowseParameters(DABrowseFilter browseFilter)
            : this(browseFilter, DefaultElementNameFilter, DefaultVendorFilter)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, copying the values from another instance.
        /// </summary>
        /// <param name="browseParameters">
        /// The instance whose values are copied.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DABrowseParameters([NotNull] DABrowseParameters browseParameters)
            : this(browseParameters.BrowseFilter, browseParameters.ElementNameFilter, browseParameters.VendorFilter, browseParameters.DataTypeFilter, browseParameters.AccessRightsFilter)
        {
            // These Requires state what the source instance must satisfy. The values have already
            // been passed through the chained constructor's own validation.
            ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
            Contract.Requires(DAUtilities.IsValidDataType(browseParameters.DataTypeFilter));
            Contract.Requires(browseParameters.ElementNameFilter != null);
            Contract.Requires(browseParameters.VendorFilter != null);
            Contract.Requires(browseParameters.AccessRightsFilter != null);
        }

        #endregion

        #region Comparing

        // The Equals instance method and the operators ==, !=.

        private bool Equals([NotNull] DABrowseParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Compares the base state first, then each filter. Strings use ordinal, case-sensitive
            // equality, so "Tag*" and "tag*" make unequal instances.
            return
                base.Equals(other) &&
                BrowseFilter.Equals(other.BrowseFilter) &&
                ElementNameFilter == other.ElementNameFilter &&
                VendorFilter == other.VendorFilter &&
                DataTypeFilter == other.DataTypeFilter &&
                AccessRightsFilter == other.AccessRightsFilter
                ;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <returns>
        /// true if obj and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        /// <param name="obj">Another object to compare to. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            // An exact type match is needed. A null or different-typed object returns false before
            // the cast, so the cast cannot fail.
            if (GetType() != obj.GetType())
                return false;

            var instance = (DABrowseParameters)obj;
            return Equals(instance);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // XOR of the field hashes. Equal instances always get equal hashes, because every
            // field used here is also compared in Equals. Identical values cancel:
            // ElementNameFilter "A" with VendorFilter "A" hashes the same as both empty, apart
            // from the other fields.
            return
                BrowseFilter.GetHashCode() ^
                ElementNameFilter.GetHashCode() ^
                VendorFilter.GetHashCode() ^
                DataTypeFilter.GetHashCode() ^
                AccessRightsFilter.GetHashCode()
                ;
        }

        /// <summary>
        ///	Tests the values of two instances for equality.
        /// </summary>
        /// <param name="nodeFilter1">First instance to compare.</param>
        /// <param name="nodeFilter2">Second instance to compare.</param>
        /// <returns><b>true</b> if the values are equal.</returns>
        public static bool operator ==([CanBeNull] DABrowseParameters nodeFilter1, [CanBeNull] DABrowseParameters nodeFilter2)
        {
            //If both are null, or both are same instance, return true.
            if (ReferenceEquals(nodeFilter1, nodeFilter2))
                return true;

            //If one is null, but not both, return false.
            if (((object)nodeFilter1 == null) || ((object)nodeFilter2 == null))
                return false;

            // Both operands are non-null here, so this reaches the typed Equals, which also
            // compares base state.
            return nodeFilter1.Equals(nodeFilter2);
        }

        /// <summary>
        ///	Tests the values of two instances for inequality.
        /// </summary>
        /// <param name="nodeFilter1">First instance to compare.</param>
        /// <param name="nodeFilter2">Second instance to compare.</param>
        /// <returns><b>true</b> if the values are not equal.</returns>
        public static bool operator !=([CanBeNull] DABrowseParameters nodeFilter1, [CanBeNull] DABrowseParameters nodeFilter2)
        {
            // Defined through == so the two operators can never disagree.
            return !(nodeFilter1 == nodeFilter2);
        }

        #endregion

        /// <summary>
        /// Specifies which subset of browse elements to return (branches, leaves, or both).
        /// </summary>
        [DataMember, DefaultValue(DefaultBrowseFilter)]
        [Description("Specifies which subset of browse elements to return (branches, leaves, or both)."),
         PropertyBehavior(hasDescription: true),
         ValidValue(DABrowseFilter.All),
         ValidValue(DABrowseFilter.Branches),
         ValidValue(DABrowseFilter.Flat),
         ValidValue(DABrowseFilter.Leaves),
         ValidValue(DABrowseFilter.None)]
        public DABrowseFilter BrowseFilter { get; set; }

        /// <summary>
        /// A wildcard string to filter the returned element names. Use empty string for no filtering.
        /// </summary>
        [DataMember, DefaultValue(DefaultElementNameFilter)]
        [Description("A wildcard string to filter the returned element names (empty string for no filtering)."),
         NotNull]
        [PropertyBehavior(hasDescription: true),
         InvalidValue(null, typeof(ArgumentNullException)),
         ValidValues(typeof(string)),
         ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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

        // Hidden from the debugger so only the public property shows. The field must never hold
        // null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string _elementNameFilter;

        /// <summary>
        /// A server specific filter string. Use empty string for no fltering.
        /// </summary>
        [DataMember, DefaultValue(DefaultVendorFilter)]
        [Description("A server specific filter string (empty string for no filtering)."),
         NotNull]
        [PropertyBehavior(hasDescription: true),
         InvalidValue(null, typeof(ArgumentNullException)),
         ValidValues(typeof(string)),
         ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string _vendorFilter;

        /// <summary>
        /// Specifies to only return nodes of certain data type.
        /// </summary>
        [DataMember]
        [Description("Specifies to only return nodes of certain data type. Use Empty for no filtering.")]
        [PropertyBehavior(hasDescription: true),
         InvalidValue(null, typeof(ArgumentNullException)),
         ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public VarType DataTypeFilter { get; set; }

        /// <summary>
        /// Specifies to only return nodes with certain access rights.
        /// </summary>
        [Description("Specifies to only return nodes with certain access rights. Use None for no filtering.")]
        [PropertyBehavior(hasDescription: true),
         InvalidValue(null, typeof(ArgumentNullException)),
         ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DAAccessRight AccessRightsFilter { get; set; }

        /// <summary>
        /// Creates a new object that is a clone of this instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            // We make clone via serialize + deserialize
            return XmlSerializationHelper.Clone(source: this);
        }

        #region GetObjectData

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the object.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base entries go in first, then this class's entries. Keys come from nameof, so
            // renaming a property also renames its key, and streams written under the old name no
            // longer match.
            base.GetObjectData(info, context);
            info.AddValue(nameof(BrowseFilter), this.BrowseFilter);
            info.AddValue(nameof(ElementNameFilter), this.ElementNameFilter);
            info.AddValue(nameof(VendorFilter), this.VendorFilter);
            info.AddValue(nameof(DataTypeFilter), this.DataTypeFilter);
            info.AddValue(nameof(AccessRightsFilter), this.AccessRightsFilter);
        }

        // Private constructor that binary deserialization finds through ISerializable; the base
        // class restores its own part from the same SerializationInfo.
        private DABrowseParameters(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            this.BrowseFilter = (DABrowseFilter)info.GetValue(nameof(BrowseFilter), typeof(DABrowseFilter));
            this.ElementNameFilter = info.GetString(nameof(ElementNameFilter));
            this.VendorFilter = info.GetString(nameof(VendorFilter));
            this.DataTypeFilter = (VarType)info.GetValue(nameof(DataTypeFilter), typeof(VarType));
            this.AccessRightsFilter = (DAAccessRight)info.GetValue(nameof(AccessRightsFilter), typeof(DAAccessRight));
        }
        #endregion

        #region _DABrowseParameters Members

        // COM callers get the same text as ToString.
        string _DABrowseParameters.DisplayString
        {
            // ReSharper disable once PossibleNullReferenceException
            get { return this.ToString(); }
        }

        string _DABrowseParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return ((_Parameters)this).StandardName;
            }
            // Goes through the _Parameters interface so the base class's implementation handles
            // storage and any rules it applies.
            set { ((_Parameters)this).StandardName = value; }
        }

        string _DABrowseParameters.ElementNameFilter
        {
            get { return ElementNameFilter; }
            // COM callers may pass null. Here it is mapped to the empty default instead of
            // reaching the public setter, which would throw on null.
            set { ElementNameFilter = value ?? DefaultElementNameFilter; }
        }

        string _DABrowseParameters.VendorFilter
        {
            get { return VendorFilter; }
            // As with ElementNameFilter, a null from COM becomes the empty default rather than an
            // exception.
            set { VendorFilter = value ?? DefaultVendorFilter; }
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // All XML elements of this class are read and written in this one namespace.
                // Changing it makes earlier XML unreadable by ReadXmlElement.
                return NamespaceVersion.Default.ValueString;
            }
        }

        #region Text Serialization Functions

        /// <exclude/>
        /// <summary>
        /// Reads XML from reader.
        /// </summary>
        /// <remarks>
        /// This method is only exposed for derived classes.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // XmlReader only moves forward, so these reads keep the same element order as
            // WriteXmlElement: BrowseFilter, ElementNameFilter, VendorFilter, DataTypeFilter,
            // AccessRightsFilter. Reordering one side without the other breaks round trips. Each
            // call supplies the matching Default constant as its fallback.
            this.BrowseFilter = reader.ReadElementContentAsEnumWithDefault<DABrowseFilter>("BrowseFilter", XmlNs, DefaultBrowseFilter);
            this.ElementNameFilter = reader.ReadElementContentAsStringWithDefault("ElementNameFilter", this.XmlNs, DefaultElementNameFilter);
            this.VendorFilter = reader.ReadElementContentAsStringWithDefault("VendorFilter", this.XmlNs, DefaultVendorFilter);
            this.DataTypeFilter = reader.DeserializeWithDefault<VarType>("DataTypeFilter", this.XmlNs, DefaultDataTypeFilter);
            this.AccessRightsFilter = reader.DeserializeWithDefault<DAAccessRight>("AccessRightsFilter", this.XmlNs, DefaultAccessRightsFilter);
        }

        /// <exclude/>
        /// <summary>
        /// Writes XML from <paramref name="writer"/>.
        /// </summary>
        /// <remarks>
        /// This method is only exposed for derived classes.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Element names and their order must stay in step with ReadXmlElement. The default
            // passed to each call is the same constant the reader uses as its fallback.
            writer.WriteElementStringAsEnumWithDefault("BrowseFilter", this.XmlNs, this.BrowseFilter, DefaultBrowseFilter);
            writer.WriteElementStringWithDefault("ElementNameFilter", this.XmlNs, this.ElementNameFilter, DefaultElementNameFilter);
            writer.WriteElementStringWithDefault("VendorFilter", this.XmlNs, this.VendorFilter, DefaultVendorFilter);
            writer.SerializeWithDefault("DataTypeFilter", this.XmlNs, this.DataTypeFilter, DefaultDataTypeFilter);
            writer.SerializeWithDefault("AccessRightsFilter", this.XmlNs, this.AccessRightsFilter, DefaultAccessRightsFilter);
        }

        // Code Contracts checks this after each public member. Both backing strings must never be
        // null, which is why their setters reject null.
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_elementNameFilter != null);
            Contract.Invariant(_vendorFilter != null);
        }
        #endregion

        #region Default Serialization Tool Integration Support
        // Found by reflection through the Reset<Property> naming pattern used by designers and
        // ComponentModel. Renaming the property or this method breaks the pairing even though it
        // is private.
        private void ResetAccessRightsFilter()
        {
            // Reset the value of the property to its default value.
            this.AccessRightsFilter = DefaultAccessRightsFilter;
        }

        // Same reflection pattern: ShouldSerialize<Property>. Returning false means tools omit the
        // value because it equals the default, DAAccessRight.None.
        private bool ShouldSerializeAccessRightsFilter()
        {
            // Stop serializing if the value is equal to its default value.
            return this.AccessRightsFilter != DefaultAccessRightsFilter;
        }

        // Design-time reset to VarType.Empty, paired with the DataTypeFilter property by name.
        private void ResetDataTypeFilter()
        {
            // Reset the value of the property to its default value.
            this.DataTypeFilter = DefaultDataTypeFilter;
        }

        // False when the value equals VarType.Empty, so tools skip writing the default.
        private bool ShouldSerializeDataTypeFilter()
        {
            // Stop serializing if the value is equal to its default value.
            return this.DataTypeFilter != DefaultDataTypeFilter;
        }
        #endregion

        // Gives COM clients access to the runtime type through the interface.
        System.Type _DABrowseParameters.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
