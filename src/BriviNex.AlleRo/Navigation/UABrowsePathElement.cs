using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation.Extensions;
using ComTypes = BriviNex.EasyOpc.UA.Navigation.ComTypes;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    /// Represents an element in the OPC-UA browse path.
    /// </summary>
    [System.Serializable]
    [TypeConverter(typeof(Implementation.UABrowsePathElementConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3CE3E988-805D-42AF-AC15-974D93E91240")]
    [ComDefaultInterface(typeof(ComTypes._UABrowsePathElement))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [DisplayName("OPC-UA Browse Path Element")]
    [Description("Represents an element in the OPC-UA browse path.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UABrowsePathElement : Info, ComTypes._UABrowsePathElement, IUABrowsePathElement
    {
        #region Public constants

        /// <summary>
        /// Default string form of the browse path element.
        /// </summary>
        public const string DefaultAsString = "/";

        /// <summary>
        /// Default value of <see cref="UABrowsePathElement.ElementType"/>.
        /// </summary>
        public const UABrowsePathElementType DefaultElementType = UABrowsePathElementType.AnyHierarchical;

        /// <summary>
        /// Default value of <see cref="UABrowsePathElement.IncludeSubtypes"/>.
        /// </summary>
        public const bool DefaultIncludeSubtypes = true;

        /// <summary>
        /// Reserved characters.
        /// </summary>
        public const string ReservedCharacters = "/.<>:#!&";

        #endregion

        #region Backing Fields

        /// <summary>
        /// Field corresponding to property <see cref="ElementType"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePathElementType _elementType;

        /// <summary>
        /// Field corresponding to property <see cref="IncludeSubtypes"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _includeSubtypes;

        /// <summary>
        /// Field corresponding to property <see cref="TargetName"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQualifiedName _targetName;

        /// <summary>
        /// Field corresponding to property <see cref="ReferenceTypeId"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeId _referenceTypeId = UANodeId.Null;

        #endregion

        #region Public static Methods

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'Aggregates'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement Aggregates([NotNull] UAQualifiedName targetName)
        {
            // Each named factory delegates to the two-argument Create, which follows forward and
            // includes subtypes. This one therefore yields AnyComponent, while the others yield
            // ForwardReference with their own reference type.
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.Aggregates, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'AlwaysGeneratesEvent'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement AlwaysGeneratesEvent([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.AlwaysGeneratesEvent, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'GeneratesEvent'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement GeneratesEvent([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.GeneratesEvent, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasComponent'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasComponent([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasComponent, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasDescription'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasDescription([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasDescription, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasEncoding'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasEncoding([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasEncoding, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasEventSource'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasEventSource([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasEventSource, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasModellingRule'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasModellingRule([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasModellingRule, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasNotifier'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasNotifier([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasNotifier, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasOrderedComponent'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasOrderedComponent([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasOrderedComponent, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasProperty'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasProperty([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasProperty, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasSubtype'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasSubtype([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasSubtype, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'HasTypeDefinition'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement HasTypeDefinition([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.HasTypeDefinition, targetName);
        }

        /// <summary>
        /// Creates instance of <see cref="UABrowsePathElement"/> of kind 'Organizes'.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static UABrowsePathElement Organizes([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            return Create(UAReferenceTypeIds.Organizes, targetName);
        }

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Initializes an instance.
        /// </summary>
        [ThrowsNothing]
        public UABrowsePathElement()
            : this(UABrowsePathElementType.AnyHierarchical, new UAQualifiedName())
        {
        }

        /// <summary>
        /// Initializes an instance that is a copy of another instance.
        /// </summary>
        /// <param name="browsePathElement">The object to copy from.</param>
        [Throws(typeof(ArgumentNullException))]
        public UABrowsePathElement([NotNull] UABrowsePathElement browsePathElement)
            : this(Always.PassThroughNonNull(browsePathElement, nameof(browsePathElement)).ElementType, new UAQualifiedName(Always.PassThroughNonNull(browsePathElement, nameof(browsePathElement)).TargetName), new UANodeId(Always.PassThroughNonNull(browsePathElement, nameof(browsePathElement)).ReferenceTypeId), Always.PassThroughNonNull(browsePathElement, nameof(browsePathElement)).IncludeSubtypes)
        {
        }

        /// <summary>
        /// Initializes an instance with the <see cref="UABrowsePathElementType.ForwardReference"/> element type, following subtypes of the reference type.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <param name="referenceTypeId">The type of reference to follow.</param>
        [Throws(typeof(System.ArgumentNullException))]
        public UABrowsePathElement([NotNull] UAQualifiedName targetName, [CanBeNull] UANodeId referenceTypeId)
            : this(UABrowsePathElementType.ForwardReference, Always.PassThroughNonNull(targetName, nameof(targetName)),
                   referenceTypeId, true)
        {
        }

        /// <summary>
        /// Initializes an instance.
        /// </summary>
        /// <param name="elementType">Type of the element to follow.</param>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowsePathElement(UABrowsePathElementType elementType, [NotNull] UAQualifiedName targetName)
            : this(elementType, Always.PassThroughNonNull(targetName, nameof(targetName)), null, false)
        {
            // Only element types that imply their reference type are allowed here, because this
            // overload takes no reference type ID.
            Always.Requires(elementType.ReferenceTypeImplied(), Resource1.UABrowsePathElement_UABrowsePathElement_NotAnyHierarchicalOrAnyComponent);

            // The chained constructor already stored the same name, so this assignment leaves the
            // state unchanged.
            TargetName = targetName;
        }

        /// <summary>
        /// Initializes an instance.
        /// </summary>
        /// <param name="elementType">Type of the element to follow.</param>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <param name="referenceTypeId">The type of reference to follow.</param>
        /// <param name="includeSubtypes">Determines whether subtypes of the specified reference type should be followed.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UABrowsePathElement(UABrowsePathElementType elementType, [NotNull] UAQualifiedName targetName, [CanBeNull] UANodeId referenceTypeId, bool includeSubtypes)
        {
            // Rejects a null target name first, so every later step can rely on a non-null name.
            Always.RequiresNotNull(targetName, nameof(targetName));
            // A null reference type ID is accepted only when the element type implies the
            // reference type. In that case PropagateElementType supplies the ID further down.
            Always.Requires<ArgumentNullException>(elementType.ReferenceTypeImplied() || referenceTypeId != null, nameof(referenceTypeId));

            // The element type is stored before the other fields because the branch below and
            // PropagateElementType both read it.
            ElementType = elementType;

            _targetName = targetName;
            // When the element type implies the reference type, the passed ID and subtype flag are
            // ignored. For example, AnyHierarchical always ends up with HierarchicalReferences and
            // subtypes included, whatever the caller passed.
            if (!elementType.ReferenceTypeImplied())
            {
                // This goes through the property setter. The setter can demote AnyComponent or
                // AnyHierarchical to ForwardReference, but this branch never runs for those two
                // types.
                ReferenceTypeId = referenceTypeId;
                IncludeSubtypes = includeSubtypes;
            }

            // Runs last so that, for implied types, the reference type ID and subtype flag match
            // the element type and no caller argument overrides them.
            PropagateElementType();
        }

        /// <summary>
        /// Initializes an instance from serialized data.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UABrowsePathElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The element type is read first because it decides whether "ReferenceTypeId" and
            // "IncludeSubtypes" exist in the data. GetObjectData writes them only when the
            // reference type is not implied, and the names here must match the ones it writes.
            _elementType = info.GetObject<UABrowsePathElementType>("ElementType")!;
            // For implied types, the reference type ID and subtype flag are rebuilt from the
            // element type instead of being read.
            if (ReferenceTypeImplied) PropagateElementType();
            else
            {
                // These assignments bypass the property setters, so a stored ForwardReference or
                // InverseReference element type keeps its stored reference type unchanged.
                _referenceTypeId = info.GetObjectNotNull<UANodeId>("ReferenceTypeId")!;
                _includeSubtypes = info.GetBoolean("IncludeSubtypes");
            }

            // The target name is always present in the data, whatever the element type.
            _targetName = info.GetObjectNotNull<UAQualifiedName>("TargetName")!;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The default value for the <see cref="ReferenceTypeId"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeId DefaultReferenceTypeId
        {
            // HierarchicalReferences also serves as the baseline for
            // ShouldSerializeReferenceTypeId and as the XML default.
            [ThrowsNothing]
            get { return UAReferenceTypeIds.HierarchicalReferences; }
        }

        /// <summary>
        /// Tests whether two specified objects are equal.
        /// </summary>
        /// <param name="left">Left.</param>
        /// <param name="right">Right.</param>
        /// <returns>true if left and right are equal; false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UABrowsePathElement left, [CanBeNull] UABrowsePathElement right)
        {
            // object.Equals handles null on either side before it calls the instance Equals.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Tests whether two specified objects are unequal. 
        /// </summary>
        /// <param name="left">Left.</param>
        /// <param name="right">Right.</param>
        /// <returns>true if left and right are unequal; false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UABrowsePathElement left, [CanBeNull] UABrowsePathElement right)
        {
            // Kept as the exact negation of == so the two operators cannot disagree.
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Creates a UA browse path element object with specified properties.
        /// </summary>
        /// <param name="referenceTypeId">The type of reference to follow.</param>
        /// <param name="isInverse">Determines whether an inverse reference should be followed.</param>
        /// <param name="includeSubtypes">Determines whether subtypes of the specified reference type should be followed.</param>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static UABrowsePathElement Create([NotNull] UANodeId referenceTypeId, bool isInverse, bool includeSubtypes, [NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(referenceTypeId, nameof(referenceTypeId));
            Always.RequiresNotNull(targetName, nameof(targetName));

            // Only a forward reference with subtypes included collapses to a shorthand element
            // type. For example, (HierarchicalReferences, forward, subtypes) gives AnyHierarchical
            // and (Aggregates, forward, subtypes) gives AnyComponent. (Aggregates, forward, no
            // subtypes) gives ForwardReference, and any inverse combination gives
            // InverseReference.
            var elementType =
                referenceTypeId.Match(UAReferenceTypeIds.HierarchicalReferences) && !isInverse && includeSubtypes
                    ? UABrowsePathElementType.AnyHierarchical : referenceTypeId.Match(UAReferenceTypeIds.Aggregates) && !isInverse && includeSubtypes
                        ? UABrowsePathElementType.AnyComponent : isInverse
                            ? UABrowsePathElementType.InverseReference
                            : UABrowsePathElementType.ForwardReference;
            // Copies of the name and ID are passed, so later changes to the caller's objects do
            // not reach the new element.
            return new UABrowsePathElement(elementType, new UAQualifiedName(targetName),
                                           new UANodeId(referenceTypeId), includeSubtypes);
        }

        /// <summary>
        /// Creates a UA browse path element object with specified properties.
        /// </summary>
        /// <param name="referenceTypeId">The type of reference to follow.</param>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static UABrowsePathElement Create([NotNull] UANodeId referenceTypeId, [NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(referenceTypeId, nameof(referenceTypeId));
            Always.RequiresNotNull(targetName, nameof(targetName));

            // Forward with subtypes included. HierarchicalReferences therefore yields
            // AnyHierarchical and Aggregates yields AnyComponent; every other ID yields
            // ForwardReference.
            return Create(referenceTypeId, false, true, targetName);
        }

        /// <summary>
        /// Creates a UA inverse browse path element object with specified properties.
        /// </summary>
        /// <param name="referenceTypeId">The type of reference to follow.</param>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static UABrowsePathElement CreateInverse([NotNull] UANodeId referenceTypeId, [NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(referenceTypeId, nameof(referenceTypeId));
            Always.RequiresNotNull(targetName, nameof(targetName));

            // Always InverseReference, even for HierarchicalReferences or Aggregates, because the
            // shorthand types are forward only.
            return Create(referenceTypeId, true, true, targetName);
        }

        /// <summary>
        /// Creates a simple UA browse path element object with specified target name.
        /// </summary>
        /// <param name="targetName">The browse name to use as a matching criterion for the node.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static UABrowsePathElement CreateSimple([NotNull] UAQualifiedName targetName)
        {
            Always.RequiresNotNull(targetName, nameof(targetName));

            // Produces an element for which IsSimple is true.
            return Create(UAReferenceTypeIds.HierarchicalReferences, targetName);
        }

        /// <summary>
        /// Creates a UA browse path element object of some standard object type.
        /// </summary>
        /// <param name="referenceTypeId">The type of reference to follow.</param>
        /// <param name="name">The target name.</param>
        /// <returns>An <see cref="UABrowsePathElement"/> instance initialized with the specified values.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static UABrowsePathElement CreateStandard([NotNull] UANodeId referenceTypeId, [NotNull] string name)
        {
            Always.RequiresNotNull(referenceTypeId, nameof(referenceTypeId));
            Always.RequiresNotNull(name, nameof(name));

            // The name is placed in the standard namespace by UAQualifiedName.CreateStandard.
            return Create(referenceTypeId, UAQualifiedName.CreateStandard(name));
        }

        /// <summary>
        /// Creates an instance of this class from an instance of UAQualifiedName, implicitly.
        /// </summary>
        /// <param name="targetName">The object to create this object from.</param>
        /// <returns>The created instance.</returns>
        [ThrowsNothing]
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static UABrowsePathElement FromUAQualifiedName([CanBeNull] UAQualifiedName targetName)
        {
            // A null name maps to null, so the implicit conversion below never throws. A non-null
            // name gives an AnyHierarchical element.
            return targetName == null ? null : new UABrowsePathElement(UABrowsePathElementType.AnyHierarchical, targetName);
        }

        /// <summary>
        /// Creates an instance of this class from an instance of UAQualifiedName, implicitly.
        /// </summary>
        /// <param name="targetName">The object to create this object from.</param>
        /// <returns>The created instance.</returns>
        [ThrowsNothing]
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator UABrowsePathElement([CanBeNull] UAQualifiedName targetName)
        {
            // Implicit conversion lets a plain qualified name be used wherever an element is
            // expected, meaning "any hierarchical reference to this name".
            return FromUAQualifiedName(targetName);
        }

        #endregion

        #region Implementation helpers

        /// <summary>
        /// A helper function to escape the initial "number" character followed by
        /// characters with special meaning in the UA web address space format.
        /// </summary>
        /// <param name="s">The original string.</param>
        /// <returns>The resulting string.</returns>
        [ThrowsNothing]
        [NotNull]
        internal static string EscapeNumberOrReservedCharacters([NotNull] string s)
        {
            // A leading digit gets an escape character in front of it, then the rest of the string
            // is escaped as usual. For example, "1a/b" becomes the escape character, then "1",
            // then "a" with "/" escaped. An empty string goes straight to the general escaping.
            return s.Length >= 1 && char.IsDigit(s[0])
                       ? StringUtilities.FromChar(CharacterEscaped.Ampersand.EscapeCharacter) + s[0] +
                         EscapeReservedCharacters(s.Mid(1))
                       : EscapeReservedCharacters(s);
        }

        /// <summary>
        /// A helper function to escape path characters in the UA web address space format.
        /// </summary>
        /// <param name="s">The original string.</param>
        /// <returns>The resulting string.</returns>
        [ThrowsNothing]
        [NotNull]
        internal static string EscapeReservedCharacters([NotNull] string s)
        {
            // Every character in ReservedCharacters is replaced with its escape sequence.
            return CharacterEscaped.Ampersand.ReplaceByEscapeSequence(ReservedCharacters, s);
        }

        #endregion

        #region Public Properties (when included in Browsable UI)

        /// <summary>
        /// Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.")]
        [DisplayName("Is Simple")]
        public bool IsSimple
        {
            // True exactly for the combination that Create maps to AnyHierarchical: forward,
            // subtypes included, and HierarchicalReferences.
            [Pure]
            [ThrowsNothing]
            get { return IncludeSubtypes && !ReferenceIsInverse && ReferenceTypeId.Match(UAReferenceTypeIds.HierarchicalReferences); }
        }

        #endregion

        #region Object

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">The other object.</param>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type comparison. The class is sealed, so only another UABrowsePathElement can
            // pass this check.
            if (obj.GetType() != GetType()) return false;
            return Equals((UABrowsePathElement)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same four values as the private Equals, so equal instances hash alike.
                // The unchecked block lets the multiplications by 397 wrap around instead of
                // throwing on overflow.
                var hashCode = (TargetName.GetHashCode() * 397) ^ _referenceTypeId.GetHashCode();
                hashCode = (hashCode * 397) ^ _includeSubtypes.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) _elementType;
                return hashCode;
            }
        }

        /// <summary>
        /// Converts the value of this object to its equivalent string representation.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        public override string ToString()
        {
            // The target's own namespace URI is passed as the default, so the name prints in its
            // relative form.
            return this.Format(TargetName.NamespaceUriString);
        }

        /// <summary>
        /// The type of this OPC-UA browse path element.
        /// </summary>
        [DataMember]
        [Category("General")]
        [DefaultValue(UABrowsePathElementType.AnyHierarchical)]
        [Description("The type of this OPC-UA browse path element.")]
        [DisplayName("Element Type")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UABrowsePathElementType ElementType
        {
            [Pure]
            [ThrowsNothing]
            get { return _elementType; }
            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                // Assigning the current value returns early, so it does not re-run
                // PropagateElementType and does not reset a reference type the caller has changed.
                if (value == _elementType) return;
                _elementType = value;
                // Switching to AnyHierarchical or AnyComponent overwrites the reference type ID
                // and the subtype flag. Other element types keep their current values.
                PropagateElementType();
            }
        }

        /// <summary>
        /// Determines whether subtypes of the specified reference type should be followed.
        /// </summary>
        [DataMember]
        [Category("General")]
        [DefaultValue(true)]
        [Description("Determines whether subtypes of the specified reference type should be followed.")]
        [DisplayName("Include Subtypes")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValues("BriviNex.BaseLibFactory.BooleanInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public bool IncludeSubtypes
        {
            [Pure]
            get { return _includeSubtypes; }
            set
            {
                // Returns early on no change, so the element type below is only adjusted when the
                // flag actually flips.
                if (value == _includeSubtypes) return;
                _includeSubtypes = value;

                // Adjust the element type if needed.
                switch (_elementType)
                {
                    // The shorthand element types require subtypes to be included. Clearing the
                    // flag demotes the element to ForwardReference and keeps the current reference
                    // type ID. For example, AnyComponent becomes a ForwardReference over
                    // Aggregates without subtypes.
                    case UABrowsePathElementType.AnyComponent:
                        if (!_includeSubtypes)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;
                    // Same demotion as above, but over HierarchicalReferences.
                    case UABrowsePathElementType.AnyHierarchical:
                        if (!_includeSubtypes)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;
                }
            }
        }

        /// <summary>
        /// Determines whether this browse path element object is configured.
        /// </summary>
        [DefaultValue(false)]
        [Category("Classification")]
        [Description("Determines whether this browse path element object is configured.")]
        [DisplayName("Is Configured")]
        [ThrowsNothing]
        public bool IsConfigured
        {
            // Requires both a non-null reference type ID and a non-null target name. The element
            // type is not checked.
            [Pure]
            get { return !ReferenceTypeId.IsNull && !TargetName.IsNull; }
        }

        /// <summary>
        /// Determines whether this browse path element object is null.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this browse path element object is null.")]
        [ThrowsNothing]
        public bool IsNull
        {
            // Null only when the element type is Empty and the target name is null. The reference
            // type ID is not considered.
            [Pure]
            get { return ElementType == UABrowsePathElementType.AnyHierarchical && TargetName.IsNull; }
        }

        /// <summary>
        /// Determines whether this browse path element should follow an inverse reference.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether this browse path element should follow an inverse reference.")]
        [DisplayName("Reference Is Inverse")]
        [ThrowsNothing]
        public bool ReferenceIsInverse
        {
            [Pure]
            get { return ElementType.ReferenceIsInverse(); }
        }


        /// <summary>
        /// Determines whether the reference type is implied in this browse path element.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the reference type is implied in this browse path element.")]
        [DisplayName("Reference Type Implied")]
        [ThrowsNothing]
        public bool ReferenceTypeImplied
        {
            [Pure]
            get { return ElementType.ReferenceTypeImplied(); }
        }
        /// <summary>
        /// The type of reference to follow.
        /// </summary>
        [DataMember]
        [Category("General")]
        [Description("The type of reference to follow.")]
        [DisplayName("Reference Type ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UANodeId))]
        public UANodeId ReferenceTypeId
        {
            [Pure]
            [ThrowsNothing]
            get { return _referenceTypeId; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected even for implied element types, so the field is never null.
                Always.RequiresNotNull(value, nameof(value));
                if (value == _referenceTypeId) return;
                _referenceTypeId = value;

                // Adjust the element type if needed.
                switch (_elementType)
                {
                    case UABrowsePathElementType.AnyComponent:
                        // AnyComponent is valid only over Aggregates. Any other ID demotes the
                        // element to ForwardReference and keeps the new ID.
                        if (_referenceTypeId != UAReferenceTypeIds.Aggregates)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;
                    case UABrowsePathElementType.AnyHierarchical:
                        // AnyHierarchical is valid only over HierarchicalReferences. Any other ID
                        // demotes the element to ForwardReference.
                        if (_referenceTypeId != UAReferenceTypeIds.HierarchicalReferences)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;
                }
            }
        }

        /// <summary>
        /// The browse name of the target node.
        /// </summary>
        [DataMember]
        [Category("General")]
        [Description("The browse name of the target node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Target Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAQualifiedName))]
        public UAQualifiedName TargetName
        {
            [Pure]
            [ThrowsNothing]
            get { return _targetName; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected, which keeps the [NotNull] contract on the field. The element
                // type does not depend on the name, so no adjustment follows.
                Always.RequiresNotNull(value, nameof(value));
                _targetName = value;
            }
        }

        /// <summary>
        /// <see cref="M:System.Object.ToString"/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UABrowsePathElement.DisplayString
        {
            // Exposes the same text as ToString to COM clients.
            get { return ToString(); }
        }

        #endregion

        #region ComTypes._UABrowsePathElement

        /// <summary>
        /// Returns the browse path element as a string, do not resolve namespace URI.
        /// </summary>
        /// <param name="defaultNamespaceUriString">The value of the namespace URI that relates to the relative form.</param>
        [ThrowsNothing]
        string ComTypes._UABrowsePathElement.Format([ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            // Unlike ToString, the caller chooses the namespace URI that is treated as relative.
            return this.Format(defaultNamespaceUriString);
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        Type ComTypes._UABrowsePathElement.GetType()
        {
            // Gives COM callers the runtime type through the interface, because they cannot reach
            // object.GetType directly.
            return base.GetType();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new instance that is a copy of the current instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Since this class is sealed, we can just return a copy typed as UABrowsePathElement.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so that a null info fails with this method's argument
            // name.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The element type is written first, and the deserializing constructor reads it first.
            // It decides whether the next two values are written at all.
            info.AddValue("ElementType", ElementType);
            // For implied types these values follow from the element type, so they are left out of
            // the data.
            if (!ReferenceTypeImplied)
            {
                info.AddValue("ReferenceTypeId", ReferenceTypeId);
                info.AddValue("IncludeSubtypes", IncludeSubtypes);
            }

            // Always written, so the deserializing constructor can require it.
            info.AddValue("TargetName", TargetName);
        }

        #endregion

        #region BriviNex.BaseLib.Xml.Info Members

        /// <summary>
        /// Reads the state of the object from XML element, without processing any attributes, element start tag or end tag.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base state is read first, in the same order that WriteXmlElement writes it.
            base.ReadXmlElement(reader);

            // This goes through the setter, so AnyHierarchical or AnyComponent fills in the
            // reference type ID and the subtype flag before the optional elements are read. A
            // missing element means AnyHierarchical, matching the writer's default.
            ElementType = reader.ReadElementContentAsEnumWithDefault<UABrowsePathElementType>("ElementType", XmlNs, UABrowsePathElementType.AnyHierarchical);
            // The reference elements are read only for explicit types, mirroring the writer. For
            // implied types these elements are never present.
            if (!ReferenceTypeImplied)
            {
                // A missing element means HierarchicalReferences, the value the writer leaves out.
                ReferenceTypeId = reader.DeserializeWithDefault("ReferenceTypeId", XmlNs, DefaultReferenceTypeId);
                // A missing element means true, the writer's default.
                IncludeSubtypes = reader.ReadElementContentAsBooleanWithDefault("IncludeSubtypes", XmlNs, true);
            }

            // A missing element means a null qualified name, the writer's default.
            TargetName = reader.DeserializeWithDefault("TargetName", XmlNs, UAQualifiedName.Null);
        }

        /// <summary>
        /// Writes the state of the object to the XML element, without the start tag and end tag.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Elements equal to their defaults are left out. For example, an AnyHierarchical
            // element writes no ElementType element at all.
            writer.WriteElementStringAsEnumWithDefault("ElementType", XmlNs, ElementType, UABrowsePathElementType.AnyHierarchical);
            // The condition matches the reader, so both sides agree on which elements can appear.
            if (!ReferenceTypeImplied)
            {
                writer.SerializeWithDefault("ReferenceTypeId", XmlNs, ReferenceTypeId, DefaultReferenceTypeId);
                writer.WriteElementStringAsBooleanWithDefault("IncludeSubtypes", XmlNs, IncludeSubtypes, true);
            }

            // Written last because ReadXmlElement reads it last.
            writer.SerializeWithDefault("TargetName", XmlNs, TargetName, UAQualifiedName.Null);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// The namespace for nodes of this type in XML persistence.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Every element name used in the XML methods lives in this namespace, so reader and
            // writer must use the same value.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UABrowsePathElement>(this); }
        }

        #endregion

        #region	Private Methods

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        private UABrowsePathElement DeepClone()
        {
            // Goes through the copy constructor, which makes new copies of the target name and the
            // reference type ID.
            return new UABrowsePathElement(this);
        }
		
        /// <summary>
        /// Determines whether this object is equal to the other.
        /// </summary>
        [Description("Determines whether this object is equal to the other.")]
        [ThrowsNothing]
        private bool Equals([NotNull] UABrowsePathElement other)
        {
            // Compares all four stored values. Two elements that differ only in a value the
            // element type implies still compare unequal.
            return
                Equals(TargetName, other.TargetName)
                && Equals(_referenceTypeId, other._referenceTypeId)
                && _includeSubtypes.Equals(other._includeSubtypes)
                && _elementType == other._elementType;
        }
		
        /// <summary>
        /// Conditions that must always be true.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
		
        /// <summary>
        /// Called when object is deserializing, before any deserialization occurs.
        /// </summary>
        [OnDeserializing]
        [ThrowsNothing]
        [UsedImplicitly]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // Sets the fields to a baseline before the stored data is read, because the
            // deserializing constructor does not assign ReferenceTypeId or IncludeSubtypes when
            // the type is implied.
            _elementType = UABrowsePathElementType.AnyHierarchical;
            _includeSubtypes = true;
            _referenceTypeId = "";
        }

        /// <summary>
        /// Helper method to set reference type and includeSubtypes values dependent on the element type.
        /// </summary>
        [ThrowsNothing]
        private void PropagateElementType()
        {
            // Only the two shorthand types carry implied values. ForwardReference,
            // InverseReference and Empty keep whatever is stored.
            switch (_elementType)
            {
                case UABrowsePathElementType.AnyHierarchical:
                    // The ID is assigned before the flag. Since the ID equals the one the current
                    // type expects, the ID setter does not demote the type.
                    ReferenceTypeId = UAReferenceTypeIds.HierarchicalReferences;
                    // Setting the flag to true never triggers the demotion in the IncludeSubtypes
                    // setter.
                    IncludeSubtypes = true;
                    break;
                case UABrowsePathElementType.AnyComponent:
                    // Aggregates is the ID AnyComponent expects, so the setter keeps the element
                    // type.
                    ReferenceTypeId = UAReferenceTypeIds.Aggregates;
                    IncludeSubtypes = true;
                    break;
            }
        }

        [ThrowsNothing]
        private void ResetReferenceTypeId()
        {
            // Restores the value that ShouldSerializeReferenceTypeId treats as the default. The
            // designer finds this method and the next one by name.
            ReferenceTypeId = DefaultReferenceTypeId;
        }
        [ThrowsNothing]
        private bool ShouldSerializeReferenceTypeId()
        {
            // The designer persists the reference type ID only when it differs from
            // HierarchicalReferences.
            return ReferenceTypeId != DefaultReferenceTypeId;
        }


        [ThrowsNothing]
        private void ResetTargetName()
        {
            // Resetting to the null name makes ShouldSerializeTargetName return false.
            TargetName = UAQualifiedName.Null;
        }
        [ThrowsNothing]
        private bool ShouldSerializeTargetName()
        {
            // A null target name is the default and is not persisted by the designer.
            return !TargetName.IsNull;
        }

        #endregion
    }
}
