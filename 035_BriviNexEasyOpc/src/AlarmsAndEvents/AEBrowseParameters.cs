using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains filtering conditions for OPC Alarms&amp;Events node browsing.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If the filter corresponds to known discrete vocabulary, use the <see cref="BrowseFilter"/>
    /// property.
    /// </para>
    /// <para>
    /// If the filter corresponds to a vendor-specific filter, use the <see cref="VendorFilter"/> property.
    /// </para>
    /// <para>
    /// Some servers support combining both.
    /// </para>
    /// </remarks>

    [Serializable]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_AEBrowseParameters))]
    [Guid("138AA4DD-01EF-487F-8385-6A42F7ACA3F6")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(AEBrowseFilter))]
    [ClassInterface(ClassInterfaceType.None)]
    // Members
    [Description("Contains filtering conditions for OPC Alarms&Events node browsing.")]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Designable]
    // Tests
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEBrowseParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AEBrowseParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    public sealed class AEBrowseParameters : Parameters, _AEBrowseParameters, ICloneable
    {
        #region Constants

        /// <summary>
        /// Default value for the <see cref="BrowseFilter"/> property.
        /// </summary>
        public const AEBrowseFilter DefaultBrowseFilter = AEBrowseFilter.All;

        /// <summary>
        /// Default value for the <see cref="VendorFilter"/> property.
        /// </summary>
        public const string DefaultVendorFilter = "";

        #endregion

        #region Instance Data Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _vendorFilter;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Members are initialized to their defaults.
        /// </remarks>
        public AEBrowseParameters()
            : this(DefaultBrowseFilter, DefaultVendorFilter)
        {
        }

        // ReSharper disable PossibleNullReferenceException
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="browseFilter">
        /// Value for the <see cref="BrowseFilter"/> property.
        /// </param>
        /// <param name="vendorFilter">
        /// Value for the <see cref="VendorFilter"/> property.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="vendorFilter"/> is a null reference
        /// </exception>
        public AEBrowseParameters(AEBrowseFilter browseFilter, [NotNull] string vendorFilter)
        {
            // vendorFilter is checked before any property is assigned, so a null argument throws
            // ArgumentNullException before any state is set.
            ContractUtils.RequiresNotNull(vendorFilter, "vendorFilter");
            BrowseFilter = browseFilter;
            // The assignment goes through the property setter, so its non-null rule also applies
            // during construction.
            VendorFilter = vendorFilter;
        }
        // ReSharper restore PossibleNullReferenceException

        // ReSharper disable PossibleNullReferenceException
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="browseFilter">
        /// Value for the <see cref="BrowseFilter"/> property.
        /// </param>
        public AEBrowseParameters(AEBrowseFilter browseFilter)
            : this(browseFilter, DefaultVendorFilter)
        {
        }
        // ReSharper restore PossibleNullReferenceException

        // ReSharper disable PossibleNullReferenceException
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="browseParameters">Source of the copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEBrowseParameters([NotNull] AEBrowseParameters browseParameters)
            : this(browseParameters.BrowseFilter, browseParameters.VendorFilter)
        {
            // These checks run only after the chained constructor has already read
            // browseParameters.BrowseFilter and VendorFilter. A null source therefore fails during
            // that read, before the check here is reached.
            ContractUtils.RequiresNotNull(browseParameters, "browseParameters");
            Contract.Requires(browseParameters.VendorFilter != null);
        }
        // ReSharper restore PossibleNullReferenceException

        // ReSharper disable PossibleNullReferenceException
        /// <summary>
        /// Constructor for <b>(De-)Serialization</b>.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        private AEBrowseParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            BrowseFilter = (AEBrowseFilter)info.GetValue("BrowseFilter", typeof(AEBrowseFilter));
            // A stream that stored no VendorFilter value, or a null one, falls back to the empty
            // default here, because the VendorFilter setter rejects null and would make
            // deserialization throw.
            VendorFilter = info.GetString("VendorFilter") ?? DefaultVendorFilter;
        }
        // ReSharper restore PossibleNullReferenceException

        #endregion

        #region Shared Properties

        #region Empty

        /// <summary>
        /// Returns empty parameters.
        /// </summary>
        [NotNull]
        public static AEBrowseParameters Empty
        {
            get
            {
                // Each read returns a new instance, so a caller that changes the returned object
                // does not change later reads of Empty.
                ContractUtils.EnsuresNotNullResult<AEBrowseParameters>();
                return new AEBrowseParameters();
            }
        }

        #endregion

        #endregion

        #region Overloaded Operators

        /// <summary>
        /// Returns whether two objects are equal.
        /// </summary>
        /// <param name="nodeFilter1">One of the objects to be compared.</param>
        /// <param name="nodeFilter2">The other of the objects to be compared.</param>
        /// <returns>True if both are equal.</returns>
        /// <remarks>
        /// The operator tests for "contained parameters are equal", not for "same reference".
        /// </remarks>
        public static bool operator ==([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
        {
            // Check reference equality
            if (ReferenceEquals(nodeFilter1, nodeFilter2))
                return true;
            // If either object is null, they are not equal (we already know both are not the same reference).
            if ((object)nodeFilter1 == null || (object)nodeFilter2 == null)
                return false;
            // At this moment, we know that neither is a null reference.
            return (nodeFilter1.Equals(nodeFilter2));
        }

        /// <summary>
        /// Returns whether two objects are not equal.
        /// </summary>
        /// <param name="nodeFilter1">One of the objects to be compared.</param>
        /// <param name="nodeFilter2">The other of the objects to be compared.</param>
        /// <returns>True if both are not equal.</returns>
        /// <remarks>
        /// The operator tests for "contained parameters are not equal", not for "not same reference".
        /// </remarks>
        public static bool operator !=([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
        {
            // This is defined through == so the two operators can never disagree, including when
            // both or one side is null.
            return (!(nodeFilter1 == nodeFilter2));
        }

        #endregion

        #region Instance Properties

        #region BrowseFilter

        /// <summary>
        /// Specifies which subset of browse elements to return (areas, sources, or both).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultBrowseFilter)]
        [Description("Specifies which subset of browse elements to return (areas, sources, or both).")]
        [PropertyBehavior(true)]
        [ValidValue(AEBrowseFilter.NoFilter)]
        [ValidValue(AEBrowseFilter.All)]
        [ValidValue(AEBrowseFilter.Areas)]
        [ValidValue(AEBrowseFilter.Sources)]
        public AEBrowseFilter BrowseFilter { get; set; }

        #endregion

        #region VendorFilter

        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>

        [DataMember]
        [DefaultValue(DefaultVendorFilter)]
        [Description("A server specific filter string (empty string for no filtering).")]
        [PropertyBehavior(true)]
        [ValidValue("")]
        [ValidValue("*")]
        [ValidValue("aFilter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string VendorFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _vendorFilter;
            }
            set
            {
                // The field must never hold null. The object invariant, GetHashCode and the
                // serializers all rely on that.
                ContractUtils.RequiresNotNull(value, "value");
                _vendorFilter = value;
            }
        }

        #endregion

        #endregion

        #region Object Identity

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <remarks>
        /// This method tests for "contained parameters are equal", not for "same reference". To test for the
        /// same reference, use the == operator; do not use this method.
        /// </remarks>
        public override bool Equals(object obj)
        {
            // Officially suggested implementation: http://msdn.microsoft.com/en-us/library/system.object.equals.aspx

            // If parameter is null, return false.
            if (obj == null)
                return false;
            // types have to be identical
            if ((GetType() != obj.GetType()))
                return (false);
            // Cast parameter to the correct type
            AEBrowseParameters other = (AEBrowseParameters)obj;

            // The cast to AEBrowseParameters binds this call to the private typed overload, not
            // back to Equals(object). Without the cast the call would recurse with no end.
            return (Equals(other));
        }

        /// <summary>
        /// Returns a hash code value for the current instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // Since the implementation of Equals() takes into account the values of all properties,
            // that should also happen here, otherwise the rule stating that two objects that are equal
            // need to produce the same hash code would be violated.
            // ReSharper disable NonReadonlyFieldInGetHashCode

            return (BrowseFilter.GetHashCode() ^ VendorFilter.GetHashCode() ^ 0);

            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return (Clone());
        }

        #endregion

        #region Overridden _Parameters Methods

        // ReSharper disable PossibleNullReferenceException

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// Stores the data.
        /// </param>
        /// <param name="context">
        /// Describes the source and destination of the serialized object.
        /// </param>
        // SecurityCritical + overloaded base method + base method has no requirement => there should be no such check (CA2122)
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        // Parameter 'info' is tested before the base method is invoked.
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base class is written first and then this class adds its own values. The
            // deserialization constructor reads them in the same order, with base(info, context)
            // running before BrowseFilter and VendorFilter are read.
            base.GetObjectData(info, context);

            // The key strings "BrowseFilter" and "VendorFilter" must match the names read in the
            // deserialization constructor. Renaming one side breaks loading of data saved earlier.
            info.AddValue("BrowseFilter", BrowseFilter);
            info.AddValue("VendorFilter", VendorFilter);
        }

        // ReSharper restore PossibleNullReferenceException

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]

        // Rule: To avoid bad entries in the derived class, derived class explicitly injects the XML namespace name.

        /// <exclude />
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The base elements come before this class's elements, mirroring WriteXmlElement.
            // Elements are read in sequence, so both methods must keep the same order.
            base.ReadXmlElement(reader);

            // A missing element yields the default, so XML written without these elements still
            // loads. For example, no VendorFilter element gives "".
            BrowseFilter = reader.ReadElementContentAsEnumWithDefault<AEBrowseFilter>("BrowseFilter", XmlNs, DefaultBrowseFilter);
            VendorFilter = reader.ReadElementContentAsStringWithDefault("VendorFilter", XmlNs, DefaultVendorFilter);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]

        // Rule: To avoid bad entries in the derived class, derived class explicitly injects the XML namespace name.

        /// <exclude />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            // The "WithDefault" writer is paired with the "WithDefault" reader in ReadXmlElement.
            // A value equal to its default must still round-trip to that same default.
            writer.WriteElementStringAsEnumWithDefault("BrowseFilter", XmlNs, BrowseFilter, DefaultBrowseFilter);
            writer.WriteElementStringWithDefault("VendorFilter", XmlNs, VendorFilter, DefaultVendorFilter);
        }

        /// <exclude />
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every element this class writes or reads uses the EasyOPC namespace. Reads and
                // writes must use the same namespace for the elements to be found.
                return EasyOPC.XmlNs;
            }
        }

        #endregion

        #region Non-Overridden Methods

        /// <summary>
        /// Makes a copy.
        /// </summary>
        /// <returns>A copy of the object on which the method is invoked.</returns>
        [NotNull]
        private AEBrowseParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<AEBrowseParameters>();
            // The copy constructor copies both values. Strings are immutable, so the copy and the
            // original can share the VendorFilter string safely.
            return new AEBrowseParameters(this);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// True if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. </param>
        /// <remarks>
        /// This method tests for "contained parameters are equal", not for "same reference". To test for the
        /// same reference, use the == operator; do not use this method.
        /// </remarks>

        private bool Equals([NotNull] AEBrowseParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Both properties are compared with ordinal, case-sensitive string equality. For
            // example, "aFilter" and "AFILTER" are not equal, so two filters differing only in
            // case count as different.
            return
                (BrowseFilter == other.BrowseFilter) && (VendorFilter == other.VendorFilter);
        }

        #endregion

        #region Object Invariant

        // ReSharper disable once PossibleNullReferenceException
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The constructors and the VendorFilter setter are the only places that assign
            // _vendorFilter, and each of them rejects or replaces null.
            Contract.Invariant(_vendorFilter != null);
        }

        #endregion

        #region _AEBrowseParameters Interface Implementation

        string _AEBrowseParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The display text is built from the object's structure, so it follows the current
                // BrowseFilter and VendorFilter values.
                return StructuralStringConverter.ConvertToString(this);
            }
        }

        string _AEBrowseParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Forwarding to the _Parameters implementation keeps a single stored StandardName
                // shared by both COM interfaces.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        string _AEBrowseParameters.VendorFilter
        {
            get
            {
                return VendorFilter;
            }
            set
            {
                // COM callers may pass a null string, which is mapped to the empty default instead
                // of reaching the strict setter. Callers using the .NET property get
                // ArgumentNullException for the same input.
                VendorFilter = value ?? DefaultVendorFilter;
            }
        }

        Type _AEBrowseParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
