using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Specifies which nodes will be returned by browsing the OPC server's address space.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseParameters))]
    [Guid("A6B2314A-ECE4-42AF-8E5E-6A5222657242")]
    [Serializable]
    [Description("Specifies which nodes will be returned by browsing the OPC server's address space.")]
    [DisplayName("OPC-UA Browse Parameters"), Designable]
    [Instances(typeof(UABrowseParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.UABrowseParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#pragma warning disable CA1001 // Bug: https://github.com/dotnet/roslyn-analyzers/issues/6933
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#pragma warning restore CA1001 // Bug: https://github.com/dotnet/roslyn-analyzers/issues/6933
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UABrowseParameters : Parameters, _UABrowseParameters
    {
        #region Public constants

        public const UABrowseDirections DefaultBrowseDirections = UABrowseDirections.Forward;
        public const bool DefaultIncludeSubtypes = true;
        public const UANodeClass DefaultNodeClasses = UANodeClass.All;

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class.
        ///
        /// The initialization with this constructor is equivalent to the initialization with
        /// <see cref="Default"/>.
        /// </summary>
        [ThrowsNothing]
        public UABrowseParameters()
        {
            BrowseDirections = UABrowseDirections.Forward;
            IncludeSubtypes = true;
            NodeClasses = UANodeClass.All;
            // A default instance has no reference types. ImplyEmptyResult is therefore true for
            // Default until at least one ID is added.
            _referenceTypeIds = DefaultReferenceTypeIds;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class
        /// from existing object.
        /// </summary>
        /// <param name="browseParameters">An instance of <see cref="UABrowseParameters"/> object
        /// from which the copy should be created.</param>
        [Throws(typeof(ArgumentNullException))]
        public UABrowseParameters([NotNull] UABrowseParameters browseParameters)
            : this(Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).NodeClasses,
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).BrowseDirections,
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).ReferenceTypeIds
                    .Select((UANodeId id) => new UANodeId(id)),
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters)).IncludeSubtypes)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter, other parameters being default.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(UANodeClass nodeClasses)
            : this(nodeClasses, AllReferenceTypeIds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter and reference type collection, other parameters being default.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        /// <param name="referenceTypeIds">Reference type collection to return.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(UANodeClass nodeClasses, [NotNull] IEnumerable<UANodeId> referenceTypeIds)
            : this(nodeClasses, Always.PassThroughAllNonNull(referenceTypeIds, nameof(referenceTypeIds)), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter, reference type collection and include subtypes, other parameter
        /// being default.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        /// <param name="referenceTypeIds">Reference type collection to return.</param>
        /// <param name="includeSubtypes"><c>True</c> if subtypes of the given references should be
        /// returned, <c>false</c> otherwise.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(
            UANodeClass nodeClasses, [NotNull] IEnumerable<UANodeId> referenceTypeIds, bool includeSubtypes)
            : this(nodeClasses, UABrowseDirections.Forward,
                Always.PassThroughAllNonNull(referenceTypeIds, nameof(referenceTypeIds)), includeSubtypes)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter, browse directions and reference type collection,
        /// other parameter thus being default.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        /// <param name="browseDirections">The directions of reference to return.</param>
        /// <param name="referenceTypeIds">Reference type collection to return.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(UANodeClass nodeClasses, UABrowseDirections browseDirections,
            [NotNull] IEnumerable<UANodeId> referenceTypeIds)
            : this(nodeClasses, browseDirections, Always.PassThroughAllNonNull(referenceTypeIds, nameof(referenceTypeIds)), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter, browse directions, reference type collection
        /// and include subtypes flag.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        /// <param name="browseDirections">The directions of reference to return.</param>
        /// <param name="referenceTypeIds">Reference type collection to return.</param>
        /// <param name="includeSubtypes"><c>True</c> if subtypes of the given references should be
        /// returned, <c>false</c> otherwise.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(UANodeClass nodeClasses, UABrowseDirections browseDirections,
            [NotNull] IEnumerable<UANodeId> referenceTypeIds, bool includeSubtypes)
        {
            // This check runs before any field is set, so a null collection or a null ID leaves
            // nothing half-initialised.
            Always.RequiresAllNotNull(referenceTypeIds, nameof(referenceTypeIds));

            IncludeSubtypes = includeSubtypes;
            NodeClasses = nodeClasses;
            BrowseDirections = browseDirections;
            // The input sequence is copied into a new list. Later changes to the caller's sequence
            // therefore do not reach this object, and a lazy sequence is enumerated exactly once
            // here.
            _referenceTypeIds = new UANodeIdCollection(referenceTypeIds.ToList());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter, browse directions, reference type id and
        /// include subtypes flag.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        /// <param name="browseDirections">The directions of reference to return.</param>
        /// <param name="referenceTypeId">Reference type ID to return.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(UANodeClass nodeClasses, UABrowseDirections browseDirections,
            [NotNull] UANodeId referenceTypeId)
            : this(nodeClasses, browseDirections, new[] { Always.PassThroughNonNull(referenceTypeId, nameof(referenceTypeId)) })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class with
        /// specified node classes parameter, reference type ID and include subtypes flag,
        /// other parameter thus being default.
        /// </summary>
        /// <param name="nodeClasses">The value this browse parameters.</param>
        /// <param name="referenceTypeId">Reference type ID to return.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowseParameters(UANodeClass nodeClasses, [NotNull] UANodeId referenceTypeId)
            : this(nodeClasses, new[] { Always.PassThroughNonNull(referenceTypeId, nameof(referenceTypeId)) })
        {
        }

        #endregion

        #region Private constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseParameters"/> class from serialized data.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UABrowseParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names must match those written in GetObjectData exactly. A renamed key fails
            // deserialization of data that is already stored.
            BrowseDirections = info.GetObject<UABrowseDirections>("BrowseDirections");
            IncludeSubtypes = info.GetBoolean("IncludeSubtypes");
            NodeClasses = info.GetObject<UANodeClass>("NodeClasses");
            // Unlike the XML path there is no default here, so the ReferenceTypeIds entry must be
            // present and non-null.
            _referenceTypeIds = info.GetObjectNotNull<UANodeIdCollection>("ReferenceTypeIds");
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// Gets the browse parameters that correspond to all forward references.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters AllForwardReferences
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters();
                // Each access builds a new instance, so callers can change the result without
                // affecting other users of the preset.
                result.ReferenceTypeIds.Add(UAReferenceTypeIds.References);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters that correspond to all hierarchical references.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters AllHierarchicalReferences
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters();
                result.ReferenceTypeIds.Add(UAReferenceTypeIds.HierarchicalReferences);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters that correspond to all inverse references.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters AllInverseReferences
        {
            [ThrowsNothing]
            get
            {
                // The initializer runs after the default constructor, so only the direction
                // differs from the forward preset.
                var result = new UABrowseParameters() { BrowseDirections = UABrowseDirections.Inverse };
                result.ReferenceTypeIds.Add(UAReferenceTypeIds.References);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters that correspond to all references.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters AllReferences
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters() { BrowseDirections = UABrowseDirections.Both };
                result.ReferenceTypeIds.Add(UAReferenceTypeIds.References);
                return result;
            }
        }

        /// <summary>
        /// Gets all reference type IDs.
        /// </summary>
        [NotNull, ItemNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UANodeIdCollection AllReferenceTypeIds
        {
            [ThrowsNothing]
            get { return new UANodeIdCollection(new[] { UAReferenceTypeIds.References }.ToList()); }
        }

        /// <summary>
        /// Gets the browse parameters for browsing data nodes.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters DataNodes
        {
            [ThrowsNothing]
            get
            {
                // This starts from None so that only the combined parts contribute. NodeClasses
                // begins with no bits set and ends with the OR of the Objects and Variables
                // classes. The directions stay Forward, because combining never changes them.
                var result = None;
                result.CombineWith(Objects);
                result.CombineWith(Variables);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing for data variables.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters DataVariables
        {
            [ThrowsNothing]
            get
            {
                // This starts from an empty collection, so only the IDs added below are followed.
                var result = new UABrowseParameters(UANodeClass.Variable, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.Organizes);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HasComponent);
                return result;
            }
        }

        /// <summary>
        /// Gets default browse parameters.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters Default
        {
            [ThrowsNothing]
            get { return new UABrowseParameters(); }
        }

        /// <summary>
        /// Gets the default reference type ID collection.
        /// </summary>
        [NotNull, ItemNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UANodeIdCollection DefaultReferenceTypeIds
        {
            [ThrowsNothing]
            get { return UANodeIdCollection.Empty; }
        }

        /// <summary>
        /// Gets the browse parameters for browsing event sources.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters EventSources
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters(UANodeClass.All, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.Add(UAReferenceTypeIds.HasEventSource);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing for methods.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters Methods
        {
            [ThrowsNothing]
            get
            {
                // The single-argument constructor starts from AllReferenceTypeIds, so this preset
                // follows References as well as HasComponent. The Empty-based presets next to it
                // differ in this respect.
                var result = new UABrowseParameters(UANodeClass.Method);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HasComponent);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters that specify that no browsing should be performed.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters None
        {
            [ThrowsNothing]
            get { return new UABrowseParameters(UANodeClass.None, UANodeIdCollection.Empty); }
        }

        /// <summary>
        /// Gets the browse parameters for browsing notifiers.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters Notifiers
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters(UANodeClass.Object, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.Add(UAReferenceTypeIds.HasNotifier);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing for objects.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters Objects
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters(UANodeClass.Object, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HierarchicalReferences);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing for objects only using the
        /// <see cref="UAReferenceTypeIds.HasComponent"/> reference.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters ObjectsStrict
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters(UANodeClass.Object, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HasComponent);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing for object types.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters ObjectTypes
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters(UANodeClass.ObjectType, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HasSubtype);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing for properties.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters Properties
        {
            [ThrowsNothing]
            get
            {
                var result = new UABrowseParameters(UANodeClass.Variable, UANodeIdCollection.Empty);
                result.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HasProperty);
                return result;
            }
        }

        /// <summary>
        /// Gets the browse parameters for browsing variables that represent data, properties or properties objects.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UABrowseParameters Variables
        {
            [ThrowsNothing]
            get
            {
                // This is the same pattern as DataNodes: an empty base widened by DataVariables
                // and then Properties. Both are Variable presets, so the result is Variable with
                // Organizes, HasComponent and HasProperty.
                var result = None;
                result.CombineWith(DataVariables);
                result.CombineWith(Properties);
                return result;
            }
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Equality.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UABrowseParameters left, [CanBeNull] UABrowseParameters right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UABrowseParameters left, [CanBeNull] UABrowseParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the directions of the references to return.
        /// </summary>
        [Description("Specifies the directions of the references to return."), DisplayName("Browse Directions")]
        [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
#pragma warning disable CA1019 // Bug: https://github.com/dotnet/roslyn-analyzers/issues/3986
        [ValidValues(typeof(UABrowseDirections))]
#pragma warning restore CA1019 // Bug: https://github.com/dotnet/roslyn-analyzers/issues/3986
        [PropertyBehavior(true), DefaultValue(DefaultBrowseDirections)]
        public UABrowseDirections BrowseDirections
        {
            [Pure, ThrowsNothing]
            get { return _browseDirections; }
            [Throws(typeof(InvalidEnumArgumentException))]
            set { _browseDirections = value; }
        }
        private UABrowseDirections _browseDirections;

        /// <summary>
        /// Gets whether the parameters imply empty result.
        /// </summary>
        [Category("Classification"), DisplayName(@"Imply Empty Result")]
        [Description("Determines whether these browse parameters would imply an empty result set.")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        [ThrowsNothing]
        public bool ImplyEmptyResult
        {
            // A browse can return nothing if any one of these is empty: no direction, no node
            // class or no reference type. Any single condition is enough.
            get { return BrowseDirections == UABrowseDirections.None || NodeClasses == UANodeClass.None ||
                ReferenceTypeIds.Count == 0; }
        }

        /// <summary>
        /// Gets or sets whether subtypes of the specified reference type should be returned by the browsing.
        /// </summary>
        [Description("Determines whether subtypes of the specified reference type should be returned by the browsing.")]
        [DisplayName("Include Subtypes")]
        [ValidValue(false), ValidValue(true)]
        [PropertyBehavior(true), DefaultValue(DefaultIncludeSubtypes)]
        [ThrowsNothing]
        public bool IncludeSubtypes { get; set; }

        /// <summary>
        /// Gets or sets the value indicating which node classes will be returned by the browsing.
        /// </summary>
        [Description("Specifies which node classes will be returned by the browsing.")]
        [DisplayName("Node Classes")]
        [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [ValidValues(typeof(UANodeClass))]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public UANodeClass NodeClasses { get; set; }

        /// <summary>
        /// Gets or sets the reference types that will be followed by the browsing.
        /// </summary>
        [Description("Specifies which node classes will be returned by the browsing.")]
        [DisplayName("Reference Type IDs")]
        [ItemNotNull]
        [ValidValues(typeof(UANodeIdCollection))]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UANodeIdCollection ReferenceTypeIds
        {
            [ThrowsNothing]
            get { return _referenceTypeIds; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null items are rejected as well as a null collection, which keeps the
                // ItemNotNull rule on the field.
                Always.RequiresAllNotNull(value, nameof(value));
                _referenceTypeIds = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ItemNotNull]
        private UANodeIdCollection _referenceTypeIds;

        #endregion

        #region Public methods

        /// <summary>
        /// Combines the contents of this object with the contents of another object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public void CombineWith([NotNull] UABrowseParameters other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Combining widens the filter. Flags and node classes are ORed, for example Object |
            // Variable. BrowseDirections is not touched, so the result keeps this object's
            // directions.
            IncludeSubtypes |= other.IncludeSubtypes;
            NodeClasses |= other.NodeClasses;

            var nodeIdSet = new UANodeIdSet(ReferenceTypeIds);
            nodeIdSet.UnionWith(other.ReferenceTypeIds);

            // The union goes through a set, so an ID present in both objects appears once in the
            // result. The order of the result follows the set's enumeration, not the order of the
            // original IDs.
            ReferenceTypeIds = new UANodeIdCollection(nodeIdSet.ToList());
        }

        /// <summary>
        /// Indicates whether the current ParametersObject is equal to another type of object.
        /// </summary>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // The exact type is checked above, so this cast cannot fail. A derived instance is
            // never equal to a base instance.
            return Equals((UABrowseParameters) obj);
        }

        /// <summary>
        /// Calculates whether this object has value-equality with the other ParametersObject object.
        /// </summary>
        [ThrowsNothing]
        public bool Equals([CanBeNull] UABrowseParameters other)
        {
            // The cast to object forces a reference check, so the overloaded == is not used here;
            // that operator would call Equals again.
            if ((object)other == null)
                return false;

            // Reference type IDs are compared as sets, so {A, B} equals {B, A}. The three scalar
            // fields must match exactly.
            return
                BrowseDirections == other.BrowseDirections &&
                IncludeSubtypes == other.IncludeSubtypes &&
                NodeClasses == other.NodeClasses &&
                new UANodeIdSet(ReferenceTypeIds).SetEquals(other.ReferenceTypeIds);
        }

        /// <summary>
        /// Returns the hash code for the current ParametersObject object.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                int result = (int) NodeClasses;
                // Sorting first makes the hash independent of the order of the IDs, which matches
                // Equals comparing the IDs as a set. BrowseDirections and IncludeSubtypes are left
                // out of the hash, so objects that differ only in those fields share a hash code
                // and are told apart by Equals alone.
                result = (result*397) ^ ReferenceTypeIds.OrderBy((UANodeId id) => id).HashCodeOfElements();
                return result;
            }
        }

        /// <summary>
        /// Converts the value of this instance to a String, mostly for diagnostic purposes.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // IDs are joined with spaces. IncludeSubtypes is not part of the text, so two objects
            // can print the same and still be unequal.
            return $"{NodeClasses}, {BrowseDirections}, {string.Join(" ", ReferenceTypeIds)}";
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of this Parameters object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface, allowing the serialization of this object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("BrowseDirections", BrowseDirections);
            info.AddValue("IncludeSubtypes", IncludeSubtypes);
            info.AddValue("NodeClasses", NodeClasses);
            info.AddValue("ReferenceTypeIds", ReferenceTypeIds);
        }

        #endregion

        #region _UABrowseParameters Members

        /// <summary>
        /// [Automation] Standard display string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UABrowseParameters.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// [Automation] Standard name of this parameters. Settable to empty string only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UABrowseParameters.StandardName
        {
            [ThrowsNothing]
            get { return ((_Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// [Automation] Combines the contents of this object with the contents of another object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        void _UABrowseParameters.CombineWith(object other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // The cast throws InvalidCastException when an automation client passes an object that
            // is not UABrowseParameters.
            CombineWith((UABrowseParameters) other);
        }

        /// <summary>
        /// [Automation] Returns the type of this object.
        /// </summary>
        Type _UABrowseParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Reads content from XML element.
        /// </summary>
        /// <remarks>
        /// Use this XML reading method instead of <see cref="System.Xml.Serialization.IXmlSerializable.ReadXml"/>
        /// is inherited classes. This will allows to call this base method without letting the XmlReader
        /// to be moved to the next element.
        /// </remarks>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The fields are read in the same order WriteXmlElement writes them. Each read falls
            // back to its Default constant when the element is absent, because the writer omits
            // values equal to the default.
            BrowseDirections = reader.ReadElementContentAsEnumWithDefault("BrowseDirections", XmlNs, DefaultBrowseDirections);
            IncludeSubtypes = reader.ReadElementContentAsBooleanWithDefault("IncludeSubtypes", XmlNs, DefaultIncludeSubtypes);
            NodeClasses = reader.ReadElementContentAsEnumWithDefault("NodeClasses", XmlNs, DefaultNodeClasses);
            ReferenceTypeIds = reader.DeserializeWithDefault("ReferenceTypeIds", XmlNs, DefaultReferenceTypeIds);
        }

        /// <summary>
        /// Writes content to XML element.
        /// </summary>
        /// <remarks>
        /// The element itself must be written by the caller.
        /// use this XML writing method instead of <see cref="System.Xml.Serialization.IXmlSerializable.WriteXml"/>
        /// is inherited classes. This will allows to call this base method in the middle of a list of XML
        /// attributes and elements.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base content is written first so that the element order matches ReadXmlElement.
            // Changing the order on one side only breaks reading.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("BrowseDirections", XmlNs, BrowseDirections, DefaultBrowseDirections);
            writer.WriteElementStringAsBooleanWithDefault("IncludeSubtypes", XmlNs, IncludeSubtypes, DefaultIncludeSubtypes);
            writer.WriteElementStringAsEnumWithDefault("NodeClasses", XmlNs, NodeClasses, DefaultNodeClasses);
            // An empty collection equals the default and may be omitted. When it is read back,
            // DefaultReferenceTypeIds restores it as empty.
            writer.SerializeWithDefault("ReferenceTypeIds", XmlNs, ReferenceTypeIds, DefaultReferenceTypeIds);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets the namespace for the XML Schema type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UABrowseParameters DeepClone()
        {
            // The copy constructor clones every ID, so this copy shares no mutable state with the
            // original.
            return new UABrowseParameters(this);
        }

        /// <summary>
        /// Asserts the object's invariant. Should only be used inside Debug.Assert().
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [ThrowsNothing]
        private void ResetNodeClasses()
        {
            NodeClasses = UANodeClass.All;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeNodeClasses()
        {
            // ShouldSerializeNodeClasses and ResetNodeClasses follow the System.ComponentModel
            // naming convention, so designers find them by reflection and call them by name. The
            // value tested here must stay the same as the one ResetNodeClasses assigns, or a reset
            // value would still show as changed.
            return NodeClasses != DefaultNodeClasses;
        }

        [ThrowsNothing]
        private void ResetReferenceTypeIds()
        {
            ReferenceTypeIds = DefaultReferenceTypeIds;
        }

        [ThrowsNothing]
        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeReferenceTypeIds()
        {
            // This compares as a set, so a collection that holds the same IDs as the default, in
            // any order, counts as unchanged. With the empty default this is true exactly when the
            // collection has no distinct IDs.
            return !new UANodeIdSet(ReferenceTypeIds).SetEquals(DefaultReferenceTypeIds);
        }

        #endregion
    }
}
