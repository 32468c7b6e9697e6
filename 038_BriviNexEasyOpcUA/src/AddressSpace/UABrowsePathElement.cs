/*
 * Models one step of an OPC UA browse path: an element type, a reference type id, a subtype flag
 * and a target name. The setters keep these values consistent. Choosing AnyHierarchical or
 * AnyComponent fills in the reference type and subtype flag, while giving such an element another
 * reference type or turning subtypes off turns it into a ForwardReference that keeps its current
 * values. Every public constructor ends in the four-argument one, which fixes the element type
 * before the other values. IsSimple, IsConfigured, IsNull, ReferenceIsInverse and
 * ReferenceTypeImplied are recomputed from these values on every read.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Xml;

    #endregion

    /// <summary>
    /// Represents an element in the OPC-UA browse path.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Represents an element in the OPC-UA browse path.")]
    [ComDefaultInterface(typeof(_UABrowsePathElement))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Designable]
    [Instances("BriviNex.AlleRoFactory.AddressSpace.UABrowsePathElementInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("3CE3E988-805D-42AF-AC15-974D93E91240")]
    [TypeConverter(typeof(UABrowsePathElementConverter))]
    public sealed partial class UABrowsePathElement : Info, _UABrowsePathElement, ICloneable, IUABrowsePathElement
    {
        #region Public Constants

        /// <summary>
        /// Default string form of a browse path element.
        /// </summary>
        public const string DefaultAsString = "/";

        /// <summary>
        /// Default value of the <see cref="ElementType"/> property/parameter/field.
        /// </summary>
        public const UABrowsePathElementType DefaultElementType = UABrowsePathElementType.AnyHierarchical;

        /// <summary>
        /// Default value of the <see cref="IncludeSubtypes"/> property/parameter/field.
        /// </summary>
        public const bool DefaultIncludeSubtypes = true;

        /// <summary>
        /// Reserved characters.
        /// </summary>
        public const string ReservedCharacters = "/.<>:#!&";

        #endregion

        #region Private Fields

        /// <summary>
        /// The constructor writes this field directly, bypassing the setter's equality check, so
        /// PropagateElementType runs there exactly once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePathElementType _elementType;

        /// <summary>
        /// This field stays false until a constructor or PropagateElementType sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _includeSubtypes;

        #endregion

        #region Construction

        /// <summary>
        /// Creates an instance and initializes it to default values.
        /// </summary>
        public UABrowsePathElement()
            : this(UABrowsePathElementType.AnyHierarchical, new UAQualifiedName())
        {
        }

        /// <summary>
        /// Creates an instance and initializes it to data from another instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowsePathElement([NotNull] UABrowsePathElement browsePathElement)
            : this(browsePathElement.ElementType, new UAQualifiedName(browsePathElement.TargetName), new UANodeId(browsePathElement.ReferenceTypeId), browsePathElement.IncludeSubtypes)
        {
            ContractUtils.RequiresNotNull(browsePathElement, "browsePathElement");
            Contract.Requires(browsePathElement.TargetName != null);
        }

        /// <summary>
        /// This overload is for the two implied types only. The null id and false flag it passes on
        /// are ignored, because PropagateElementType supplies HierarchicalReferences or Aggregates
        /// with subtypes included.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePathElement(UABrowsePathElementType elementType, [NotNull] UAQualifiedName targetName)
            : this(elementType, targetName, null, false)
        {
            Contract.Requires<ArgumentException>(elementType.ReferenceTypeImplied(), "Element type must be either AnyHierarchical or AnyComponent with this constructor overload.");
            ContractUtils.RequiresNotNull(targetName, "targetName");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePathElement(UABrowsePathElementType elementType, [NotNull] UAQualifiedName targetName, [CanBeNull] UANodeId referenceTypeId, bool includeSubtypes)
        {
            ContractUtils.RequiresNotNull(targetName, "targetName");
            // An explicit element type needs a reference type id; an implied one may pass null.
            Contract.Requires<ArgumentNullException>(elementType.ReferenceTypeImplied() || (referenceTypeId != null), "referenceTypeId");
            // The type is stored first so the ReferenceTypeId and IncludeSubtypes setters called
            // afterwards find it final and leave it unchanged. Example: (AnyComponent, name, null,
            // false) yields Aggregates with subtypes included, and the null and false are never
            // used.
            _elementType = elementType;
            PropagateElementType();
            if (!elementType.ReferenceTypeImplied())
            {
                // Only explicit types take the caller's values, and because the type is not
                // implied, these setters never demote it.
                ReferenceTypeId = referenceTypeId;
                IncludeSubtypes = includeSubtypes;
            }
            TargetName = targetName;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UABrowsePathElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Default value of the <see cref="ReferenceTypeId"/> property.
        /// </summary>
        [NotNull]
        public static UANodeId DefaultReferenceTypeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return (UANodeId)"";
            }
        }

        /// <summary>
        /// Gets whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.")]
        public bool IsSimple
        {
            // Checks only the flag, the direction and the id, not ElementType, so a
            // ForwardReference element can also count as simple when its id passes Match.
            get { return IncludeSubtypes && (!ReferenceIsInverse) && ReferenceTypeId.Match(UAReferenceTypeIds.HierarchicalReferences); }
        }

        /// <summary>
        /// The type of this OPC-UA browse path element.
        /// </summary>
        [Category("General")]
        [DataMember]
        [DefaultValue(UABrowsePathElementType.AnyHierarchical)]
        [Description("The type of this OPC-UA browse path element.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UABrowsePathElementType ElementType
        {
            get { return _elementType; }
            set
            {
                // Reassigning the current type does nothing. Switching to ForwardReference,
                // InverseReference or Custom keeps the existing reference type and subtype flag.
                if (value == _elementType)
                    return;
                _elementType = value;
                PropagateElementType();
            }
        }

        /// <summary>
        /// Determines whether subtypes of the specified reference type should be followed.
        /// </summary>
        [Category("General")]
        [DataMember]
        [DefaultValue(true)]
        [Description("Determines whether subtypes of the specified reference type should be followed.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.BooleanInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public bool IncludeSubtypes
        {
            get { return _includeSubtypes; }
            set
            {
                // Turning subtypes off on an implied type demotes it to ForwardReference and keeps
                // the implied id. Example: AnyComponent with IncludeSubtypes set to false becomes
                // ForwardReference with Aggregates and no subtypes. Turning subtypes on never
                // changes the type.
                if (value == _includeSubtypes)
                    return;
                _includeSubtypes = value;
                switch (_elementType)
                {
                    case UABrowsePathElementType.AnyHierarchical:
                    case UABrowsePathElementType.AnyComponent:
                        if (!_includeSubtypes)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;
                }
            }
        }

        /// <summary>
        /// Determines whether this browse path element object is configured.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this browse path element object is configured.")]
        public bool IsConfigured
        {
            // True only when neither the reference type id nor the target name reports IsNull.
            get { return !ReferenceTypeId.IsNull && !TargetName.IsNull; }
        }

        /// <summary>
        /// Determines whether this browse path element object is null.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this browse path element object is null.")]
        public bool IsNull
        {
            // Only the element type and the target name are checked; the reference type id plays
            // no part.
            get { return (ElementType == UABrowsePathElementType.AnyHierarchical) && TargetName.IsNull; }
        }

        /// <summary>
        /// Determines whether this browse path element should follow an inverse reference.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether this browse path element should follow an inverse reference.")]
        public bool ReferenceIsInverse
        {
            // Derived from ElementType alone, so only InverseReference elements are inverse.
            get { return ElementType.ReferenceIsInverse(); }
        }

        /// <summary>
        /// Determines whether the reference type is implied in this browse path element.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the reference type is implied in this browse path element.")]
        public bool ReferenceTypeImplied
        {
            get { return ElementType.ReferenceTypeImplied(); }
        }

        /// <summary>
        /// The type of reference to follow.
        /// </summary>
        [Category("General")]
        [DataMember]
        [Description("The type of reference to follow.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.AlleRoFactory.AddressSpace.UANodeIdInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(UANodeId))]
        public UANodeId ReferenceTypeId
        {
            get { return _referenceTypeId; }
            set
            {
                // An equal value returns early, so no demotion check runs.
                if (value == _referenceTypeId)
                    return;
                _referenceTypeId = value;
                // Any id other than the one the implied type stands for demotes the element to
                // ForwardReference with subtypes still included. Example: AnyHierarchical given
                // Aggregates becomes a ForwardReference over Aggregates.
                switch (_elementType)
                {
                    case UABrowsePathElementType.AnyHierarchical:
                        if (_referenceTypeId != UAReferenceTypeIds.HierarchicalReferences)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;

                    case UABrowsePathElementType.AnyComponent:
                        if (_referenceTypeId != UAReferenceTypeIds.Aggregates)
                            _elementType = UABrowsePathElementType.ForwardReference;
                        break;
                }
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Starts as UANodeId.Null so the non-null invariant holds before any constructor body
        /// runs.
        /// </summary>
        [NotNull]
        private UANodeId _referenceTypeId = UANodeId.Null;

        #endregion
    }
}
