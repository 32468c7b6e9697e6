/*
 * Holds the settings for one browse of an OPC UA server's address space: which reference
 * directions to follow, whether subtypes of the listed reference types count, which node classes
 * to return, and which reference types to follow. Instances start either from the parameterless
 * constructor's defaults or from static preset properties, each of which builds a new object, so
 * callers never share a mutable preset. Copies go through the copy constructor, which Clone uses,
 * and that constructor creates a new node ID for every reference type ID. Values persist through
 * binary serialization (GetObjectData paired with the private SerializationInfo constructor) and
 * through XML (WriteXmlElement paired with ReadXmlElement), so each pair must use the same names.
 * Equality treats the reference type IDs as a set, and the Reset/ShouldSerialize methods give
 * designers a default for the two properties that have no DefaultValue attribute.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    #region Class UABrowseParameters

    /// <summary>
    /// Defines parameters of a browse operation of an OPC server's address space.
    /// </summary>

    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseParameters))]
    [Guid("A6B2314A-ECE4-42AF-8E5E-6A5222657242")]
    [System.ComponentModel.Description("Specifies which nodes will be returned by browsing the OPC server's address space.")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.UABrowseParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABrowseParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed partial class UABrowseParameters : Parameters, _UABrowseParameters
    {
        #region Interface _UABrowseParameters for use by COM clients

        /// <summary>
        /// COM clients get the same text as ToString, which this class inherits and does not
        /// override.
        /// </summary>
        string _UABrowseParameters.DisplayString
        {
            get { return this.ToString(); }
        }

        string _UABrowseParameters.StandardName
        {
            // The cast to _Parameters is needed because the base class implements StandardName
            // explicitly, so it cannot be reached through this without going through that
            // interface.
            get { ContractUtils.EnsuresNotNullResult<string>(); return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        void _UABrowseParameters.CombineWith(object other)
        {
            // COM hands over an untyped object. A non-null argument of another type fails this
            // cast with InvalidCastException. A null passes the cast and is then rejected by
            // CombineWith's own argument check.
            CombineWith((UABrowseParameters)other);
        }

        /// <summary>
        /// The unqualified GetType here resolves to Object.GetType and not back to this member,
        /// because an explicit interface implementation cannot be called by its simple name. The
        /// call therefore returns the runtime type and does not recurse.
        /// </summary>
        System.Type _UABrowseParameters.GetType()
        {
            return GetType();
        }

        #endregion

        #region Constants

        /// <summary>
        /// These constants feed the parameterless constructor, the DefaultValue attributes, the XML
        /// read and write defaults, and the Reset/ShouldSerialize helpers. Changing one changes all
        /// of these together.
        /// </summary>
        public const UABrowseDirections DefaultBrowseDirections = UABrowseDirections.Forward;

        public const bool DefaultIncludeSubtypes = true;

        public const UANodeClass DefaultNodeClasses = UANodeClass.All;

        #endregion

        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseParameters()
        {
            // All four properties are set explicitly. DefaultReferenceTypeIds returns a newly
            // built collection on each call, so every instance owns its own list.
            BrowseDirections = DefaultBrowseDirections;
            IncludeSubtypes = DefaultIncludeSubtypes;
            NodeClasses = DefaultNodeClasses;
            ReferenceTypeIds = DefaultReferenceTypeIds;
        }

        /// <summary>
        /// The chained constructor receives the values in the order node classes, directions, IDs,
        /// include-subtypes. Each ID is wrapped in a new UANodeId so that the copy does not share
        /// node ID objects or the collection with the source.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowseParameters([NotNull] UABrowseParameters browseParameters)
            :
            this(
            browseParameters.NodeClasses,
            browseParameters.BrowseDirections,
            browseParameters.ReferenceTypeIds.Select(id => new UANodeId(id)),
            browseParameters.IncludeSubtypes)
        {
            ContractUtils.RequiresNotNull(browseParameters, "browseParameters");
        }

        /// <summary>
        /// The single-argument form follows every reference type in AllReferenceTypeIds, not the
        /// default of HierarchicalReferences only. Most of the presets below go through this path.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseParameters(UANodeClass nodeClasses)
            :
            this(nodeClasses, AllReferenceTypeIds)
        {
        }

        /// <summary>
        /// Runs during binary deserialization after the base constructor has restored the inherited
        /// state. It reads back the four keys that GetObjectData writes, and SerializationInfo
        /// throws SerializationException if any key is missing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UABrowseParameters(
            [NotNull] SerializationInfo info,
            StreamingContext context
            )
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            BrowseDirections = (UABrowseDirections)info.GetValue("BrowseDirections", typeof(UABrowseDirections));
            IncludeSubtypes = info.GetBoolean("IncludeSubtypes");
            NodeClasses = (UANodeClass)info.GetValue("NodeClasses", typeof(UANodeClass));
            ReferenceTypeIds = (UANodeIdCollection)info.GetValue("ReferenceTypeIds", typeof(UANodeIdCollection));
        }

        #endregion

        #region Static properties

        /// <summary>
        /// The array lists some entries more than once, for example HasSubStateMachine three times
        /// and Organizes twice. Distinct reduces these under the element type's default equality
        /// before the collection is built. Every call creates a new collection, so callers may
        /// change the result freely.
        /// </summary>
        [NotNull]
        public static UANodeIdCollection AllReferenceTypeIds
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeIdCollection>();

                // ReSharper disable once CoVariantArrayConversion
                return new UANodeIdCollection(new[]
                {
                    UAReferenceTypeIds.References,
                    UAReferenceTypeIds.HierarchicalReferences,
                    UAReferenceTypeIds.HasChild,
                    UAReferenceTypeIds.Aggregates,
                    UAReferenceTypeIds.HasProperty,
                    UAReferenceTypeIds.HasComponent,
                    UAReferenceTypeIds.HasNotifier,
                    UAReferenceTypeIds.HasSubtype,
                    UAReferenceTypeIds.Organizes,
                    UAReferenceTypeIds.HasEventSource,
                    UAReferenceTypeIds.HasModellingRule,
                    UAReferenceTypeIds.HasEncoding,
                    UAReferenceTypeIds.HasDescription,
                    UAReferenceTypeIds.HasTypeDefinition,
                    UAReferenceTypeIds.HasSubStateMachine,
                    UAReferenceTypeIds.AlwaysGeneratesEvent,
                    UAReferenceTypeIds.HasTrueSubState,
                    UAReferenceTypeIds.HasFalseSubState,
                    UAReferenceTypeIds.HasCondition,
                    UAReferenceTypeIds.HasCause,
                    UAReferenceTypeIds.HasEffect,
                    UAReferenceTypeIds.HasSubStateMachine,
                    UAReferenceTypeIds.HasHistoricalConfiguration,
                    UAReferenceTypeIds.HistoricalServerCapabilities,
                    UAReferenceTypeIds.HasSubStateMachine,
                    UAReferenceTypeIds.GeneratesEvent,
                    UAReferenceTypeIds.AlwaysGeneratesEvent,
                    UAReferenceTypeIds.Organizes,
                    UAReferenceTypeIds.HasOrderedComponent,
                }.Distinct());
            }
        }

        /// <summary>
        /// Returns variables and objects across all reference types, which suits browsing nodes
        /// that hold or group data.
        /// </summary>
        [NotNull]
        public static UABrowseParameters DataNodes
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Variable | UANodeClass.Object);
            }
        }

        [NotNull]
        public static UABrowseParameters DataVariables
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Variable);
            }
        }

        [NotNull]
        public static UABrowseParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters();
            }
        }

        /// <summary>
        /// Holds only HierarchicalReferences. With the default IncludeSubtypes of true, this covers
        /// the hierarchical subtypes defined in the OPC UA standard model, such as HasChild and
        /// Organizes.
        /// </summary>
        [NotNull]
        public static UANodeIdCollection DefaultReferenceTypeIds
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeIdCollection>();

                // ReSharper disable once CoVariantArrayConversion
                return new UANodeIdCollection(new[]
                {
                    UAReferenceTypeIds.HierarchicalReferences
                });
            }
        }

        /// <summary>
        /// The object initializer runs after the constructor, so HasEventSource alone replaces the
        /// full reference list, while all node classes are still accepted.
        /// </summary>
        [NotNull]
        public static UABrowseParameters EventSources
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.All) { ReferenceTypeIds = new UANodeIdCollection(new[] { UAReferenceTypeIds.HasEventSource }) };
            }
        }

        [NotNull]
        public static UABrowseParameters Methods
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Method);
            }
        }

        /// <summary>
        /// Keeps every reference type and sets the node class filter to UANodeClass.Unspecified.
        /// </summary>
        [NotNull]
        public static UABrowseParameters None
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Unspecified);
            }
        }

        /// <summary>
        /// Object or View nodes that are reached only through HasNotifier references.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Notifiers")]
        public static UABrowseParameters Notifiers
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Object | UANodeClass.View)
                {
                    ReferenceTypeIds = new UANodeIdCollection(new[] { UAReferenceTypeIds.HasNotifier })
                };
            }
        }

        [NotNull]
        public static UABrowseParameters Objects
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Object);
            }
        }

        [NotNull]
        public static UABrowseParameters ObjectTypes
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.ObjectType);
            }
        }

        /// <summary>
        /// Unlike Variables and DataVariables, this preset restricts the browse to HasProperty
        /// references, so it returns only variables that act as properties.
        /// </summary>
        [NotNull]
        public static UABrowseParameters Properties
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Variable)
                {
                    ReferenceTypeIds = new UANodeIdCollection(new[] { UAReferenceTypeIds.HasProperty })
                };
            }
        }

        /// <summary>
        /// Builds the same values as DataVariables, so the two presets compare equal.
        /// </summary>
        [NotNull]
        public static UABrowseParameters Variables
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

                return new UABrowseParameters(UANodeClass.Variable);
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Object.Equals returns true when both sides are null, false when only one is, and
        /// otherwise calls the Equals override. Using == on the operands here would call this
        /// operator again and recurse.
        /// </summary>
        public static bool operator ==([CanBeNull] UABrowseParameters left, [CanBeNull] UABrowseParameters right)
        {
            return Object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UABrowseParameters left, [CanBeNull] UABrowseParameters right)
        {
            return !Object.Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies the direction of the references to return.
        /// </summary>
        [System.ComponentModel.Description("Specifies the directions of the references to return.")]
        [DefaultValue(DefaultBrowseDirections)]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UABrowseDirections))]
        public UABrowseDirections BrowseDirections { get; set; }

        /// <summary>
        /// Determines whether subtypes of the specified reference type should be returned by the browsing.
        /// </summary>
        [System.ComponentModel.Description("Determines whether subtypes of the specified reference type should be returned by the browsing.")]
        [DefaultValue(DefaultIncludeSubtypes)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IncludeSubtypes { get; set; }

        /// <summary>
        /// Specifies which node classes will be returned by the browsing.
        /// </summary>
        [System.ComponentModel.Description("Specifies which node classes will be returned by the browsing.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UANodeClass))]
        public UANodeClass NodeClasses { get; set; }

        /// <summary>
        /// Specifies which node classes will be returned by the browsing.
        /// </summary>
        [System.ComponentModel.Description("Specifies which node classes will be returned by the browsing.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UANodeIdCollection))]
        public UANodeIdCollection ReferenceTypeIds { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Changes the parameter values of this instance so that it has the combined properties of this instance
        ///  and properties of some other instance of this class.
        /// </summary>
        /// <param name="other">The other parameter values with which to combine.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CombineWith([NotNull] UABrowseParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Nothing to combine yet
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Determines whether this instance and the specified object, which must also be object of UABrowseParameters class, have the same value.
        /// </summary>
        /// <param name="obj">An object to compare to this instance</param>
        /// <returns>true if this instance has the same value as value; otherwise, false. If value is null, the method returns false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type check. Because the class is sealed, it accepts the same objects that
            // an is-check would.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast hands the object to the strongly typed overload, which compares the values
            // field by field.
            return Equals((UABrowseParameters)obj);
        }

        /// <summary>
        /// Determines whether this instance and a specified object have the same value.
        /// </summary>
        /// <param name="other">The object to compare to this instance.</param>
        /// <returns>true if this instance has the same value as value; otherwise, false. If value is null, the method returns false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UABrowseParameters other)
        {
            // This uses the overloaded ==. With a null argument, Object.Equals returns before
            // calling any Equals, so there is no recursion.
            if (other == null)
            {
                return false;
            }
            // ReferenceTypeIds are compared by building a UANodeIdSet and calling SetEquals, not
            // element by element. For example, {HasChild, Organizes} equals {Organizes, HasChild}.
            return
                (BrowseDirections == other.BrowseDirections) &&
                (IncludeSubtypes == other.IncludeSubtypes) &&
                (NodeClasses == other.NodeClasses) &&
                (new UANodeIdSet(ReferenceTypeIds).SetEquals(other.ReferenceTypeIds));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Only NodeClasses and the IDs go into the hash. Sorting the IDs first makes the
            // result independent of their order, which matches the set-based equality. The
            // multiplication runs in C#'s default unchecked context, so an overflow wraps instead
            // of throwing.
            return
                ((int)NodeClasses * 397) ^
                ReferenceTypeIds.OrderBy(id => id).HashCodeOfElements();
        }

        /// <summary>
        /// Cloning is always deep, because it goes through DeepClone and the copy constructor.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base state is written first, matching the private constructor, which lets the
            // base constructor read before it reads these four keys.
            base.GetObjectData(info, context);

            // These key names must match those read in the SerializationInfo constructor exactly,
            // or deserialization fails.
            info.AddValue("BrowseDirections", BrowseDirections);
            info.AddValue("IncludeSubtypes", IncludeSubtypes);
            info.AddValue("NodeClasses", NodeClasses);
            info.AddValue("ReferenceTypeIds", ReferenceTypeIds);
        }


        #endregion

        #region XML Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The base elements come first. After them, the four elements are read in the same
            // sequence that WriteXmlElement emits them.
            base.ReadXmlElement(reader);

            // Each read is given the same default constant that the writer receives for that
            // element.
            BrowseDirections = reader.ReadElementContentAsEnumWithDefault("BrowseDirections", XmlNs, DefaultBrowseDirections);
            IncludeSubtypes = reader.ReadElementContentAsBooleanWithDefault("IncludeSubtypes", XmlNs, DefaultIncludeSubtypes);
            NodeClasses = reader.ReadElementContentAsEnumWithDefault("NodeClasses", XmlNs, DefaultNodeClasses);
            ReferenceTypeIds = reader.DeserializeWithDefault(
                "ReferenceTypeIds", XmlNs, DefaultReferenceTypeIds);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            // Every write passes both the current value and its default, mirroring the four reads
            // in ReadXmlElement.
            writer.WriteElementStringAsEnumWithDefault("BrowseDirections", XmlNs, BrowseDirections, DefaultBrowseDirections);
            writer.WriteElementStringAsBooleanWithDefault("IncludeSubtypes", XmlNs, IncludeSubtypes, DefaultIncludeSubtypes);
            writer.WriteElementStringAsEnumWithDefault("NodeClasses", XmlNs, NodeClasses, DefaultNodeClasses);
            writer.SerializeWithDefault(
                "ReferenceTypeIds", XmlNs, ReferenceTypeIds, DefaultReferenceTypeIds);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Every element of this class is read and written under this namespace. Changing the
        /// string would stop previously written XML from being matched on reading.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return "EasyOPC-UA-BrowseParameters-1.0";
            }
        }

        /// <summary>
        /// Relies on the copy constructor, which copies the three scalar settings and builds new
        /// node IDs for ReferenceTypeIds.
        /// </summary>
        [NotNull]
        private UABrowseParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UABrowseParameters>();

            return new UABrowseParameters(this);
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// An empty invariant method, so the contract tooling checks no invariants for this class.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// By naming convention, TypeDescriptor and designers such as PropertyGrid find ResetX and
        /// ShouldSerializeX through reflection. NodeClasses has no DefaultValue attribute, so these
        /// two methods supply its reset and its default check.
        /// </summary>
        private void ResetNodeClasses()
        {
            NodeClasses = DefaultNodeClasses;
        }

        private bool ShouldSerializeNodeClasses()
        {
            return NodeClasses != DefaultNodeClasses;
        }

        /// <summary>
        /// Assigns a newly built default collection, so the instance never shares the list with
        /// another object.
        /// </summary>
        private void ResetReferenceTypeIds()
        {
            ReferenceTypeIds = DefaultReferenceTypeIds;
        }

        /// <summary>
        /// Compares as a set, so a list that holds only the default HierarchicalReferences ID, in
        /// any order, counts as default and is not serialized.
        /// </summary>
        private bool ShouldSerializeReferenceTypeIds()
        {
            return !(new UANodeIdSet(ReferenceTypeIds).SetEquals(DefaultReferenceTypeIds));
        }
    }
    #endregion
}
