using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Provides mapping of an object to an OPC-DA node.
    /// </summary>
    ///
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [ContractClass(typeof(DAMapperContract))]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public abstract class DAMapper : CommonMapper
    {
        #region Implementation of abstract methods

        /// <summary>
        /// Implementations must never return null. The parent may be null for a mapping at the top
        /// level.
        /// </summary>
        [NotNull]
        protected internal abstract DAFolderMapping CreateFolderMapping([CanBeNull] AbstractMapping parent,
            [NotNull] DAFolderAttribute folderAttribute);

        /// <summary>
        /// Unlike the mapping factories, a source factory may return null. Callers must handle the
        /// case where no source is produced for a member.
        /// </summary>
        [CanBeNull]
        protected internal abstract DAFolderSource CreateFolderSource([NotNull] DAMappingContext mappingContext,
            [NotNull] DAMemberMappingDefinition memberMappingDefinition);

        /// <summary>
        /// Implementations must never return null, even when the parent is null.
        /// </summary>
        [NotNull]
        protected internal abstract DAItemMapping CreateItemMapping([CanBeNull] AbstractMapping parent,
            [NotNull] DAItemAttribute itemAttribute);

        /// <summary>
        /// This may return null when no item source applies. The contract class also requires a
        /// non-null ServerDescriptor in the context.
        /// </summary>
        [CanBeNull]
        protected internal abstract DAItemSource CreateItemSource([NotNull] DAMappingContext mappingContext,
            [NotNull] DAMemberMappingDefinition memberMappingDefinition);

        /// <summary>
        /// Implementations must never return null. The property attribute is required.
        /// </summary>
        [NotNull]
        protected internal abstract DAPropertyMapping CreatePropertyMapping([CanBeNull] AbstractMapping parent,
            [NotNull] DAPropertyAttribute propertyAttribute);

        /// <summary>
        /// This may return null. Both arguments are required, and the context must carry a server
        /// descriptor.
        /// </summary>
        [CanBeNull]
        protected internal abstract DAPropertySource CreatePropertySource([NotNull] DAMappingContext mappingContext,
            [NotNull] DAMemberMappingDefinition memberMappingDefinition);

        #endregion

        /// <summary>
        /// The default <see cref="DAMappingProvider">mapping provider</see>,
        /// used when initializing a new instance which is not bound to a container,
        /// and when a null mapping provider is specified.
        /// </summary>
        /// <value>
        /// The default <see cref="DAMappingProvider">mapping provider</see>,
        /// used when initializing a new instance which is not bound to a container,
        /// and when a null mapping provider is specified.
        /// </value>
        ///
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static DAMappingProvider DefaultMappingProvider
        {
            // Callers may rely on a non-null result. The setter rejects null and the field starts
            // from the shared instance, so null can never be stored.
            get
            {
                // This postcondition is enforced by Code Contracts and matches the class invariant
                // on the backing field.
                ContractUtils.EnsuresNotNullResult<DAMappingProvider>();

                return _defaultMappingProvider;
            }
            // The value is static and shared by every mapper. A change affects all instances
            // created afterwards, and those without an explicit provider.
            set
            {
                // Null is refused, so the invariant that _defaultMappingProvider is never null
                // holds.
                ContractUtils.RequiresNotNull(value, "value");

                _defaultMappingProvider = value;
            }
        }

        /// <summary>
        /// The default <see cref="DAMappingContext">context</see>, used when not specified.
        /// </summary>
        /// <value>
        /// The default <see cref="DAMappingContext">context</see>, used when not specified.
        /// </value>
        ///
        [CanBeNull]
        [PropertyBehavior(true)]
        public static DAMappingContext DefaultMappingContextTemplate
        {
            // Null is a permitted value, meaning there is no default template.
            get { return _defaultMappingContextTemplate; }
            // There is no null check here, unlike the provider. Clearing the template by assigning
            // null is allowed.
            set { _defaultMappingContextTemplate = value; }
        }

        /// <summary>
        /// This is initialised at type load from the shared provider instance, so the non-null
        /// invariant holds before any setter runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static DAMappingProvider _defaultMappingProvider = DAMappingProvider.SharedInstance;

        /// <summary>
        /// Null is the initial state. No default template applies until one is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private static DAMappingContext _defaultMappingContextTemplate = null;

        #region Operators

        /// <summary>
        /// Determines whether the two mappers are equal.
        /// </summary>
        /// <param name="left">The first mapper to compare.</param>
        /// <param name="right">The second mapper to compare.</param>
        ///
        public static bool operator ==([CanBeNull] DAMapper left, [CanBeNull] DAMapper right)
        {
            // This delegates to object.Equals(object, object). Two nulls compare equal, a single
            // null compares unequal, and otherwise the virtual equality chain is used.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two mappers are not equal.
        /// </summary>
        /// <param name="left">The first mapper to compare.</param>
        /// <param name="right">The second mapper to compare.</param>
        ///
        public static bool operator !=([CanBeNull] DAMapper left, [CanBeNull] DAMapper right)
        {
            // This is the exact negation of ==, so the two operators always agree.
            return !Equals(left, right);
        }

        #endregion

        #region Public instance (non-static) properties

        /// <summary>
        /// A delegate for a function that will return the mapped node (substitute for the
        /// <see cref="DAMappedNode">node</see> parameter).
        /// </summary>
        /// <value>
        /// The delegate for a function that will return the mapped node (substitute for the
        /// <see cref="DAMappedNode">node</see> parameter).
        /// </value>
        ///
        [PropertyBehavior(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public Func<DAMappingContext, object> DeferredMapNodeFunction { get; set; }

        /// <summary>
        /// The fastest update rate allowed by this mapper. If zero, there is no special limit.
        /// </summary>
        /// <value>
        /// The fastest update rate allowed by this mapper. If zero, there is no special limit.
        /// </value>
        ///
        [PropertyBehavior(true)]
        [DefaultValue(0)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("The fastest update rate allowed by this mapper.")]
        public int FastestUpdateRate { get; set; }

        /// <summary>
        /// The lowest percent deadband allowed by this mapper. If zero, there is no special limit.
        /// </summary>
        /// <value>
        /// The lowest percent deadband allowed by this mapper. If zero, there is no special limit.
        /// </value>
        ///
        [PropertyBehavior(true)]
        [DefaultValue(0f)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("The lowest percent deadband allowed by this mapper.")]
        public float LowestPercentDeadband { get; set; }

        /// <summary>
        /// Gets or sets the mapping context template.
        /// </summary>
        /// <value>
        /// The mapping context template.
        /// </value>
        ///
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public DAMappingContext MappingContextTemplate
        {
            // The getter must not return null. The setter refuses null, and the base class
            // supplies the value when none was given at construction.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAMappingContext>();

                // The base class stores this untyped, so the cast relies on only DAMappingContext
                // values ever being assigned through this class.
                return (DAMappingContext)MappingContextTemplateInternal;
            }
            set
            {
                // Null is rejected, unlike the constructor argument, where null selects the
                // default template.
                ContractUtils.RequiresNotNull(value, "value");

                MappingContextTemplateInternal = value;
            }
        }

        /// <summary>
        /// Gets the mapping provider.
        /// </summary>
        /// <value>
        /// The mapping provider.
        /// </value>
        ///
        [NotNull]
        [Browsable(false)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public DAMappingProvider MappingProvider
        {
            // This is read-only here. The provider is fixed when the base class is constructed.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAMappingProvider>();

                // The cast assumes the base stores the DAMappingProvider passed to the
                // constructor.
                return (DAMappingProvider)MappingProviderInternal;
            }
        }

        #endregion

        #region Protected instance (non-static) methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DAMapper" /> class.
        /// </summary>
        /// <param name="mappingProvider">
        /// The mapping provider. If <b>null</b>, then the <see cref="DefaultMappingProvider"/> is used.
        /// </param>
        /// <param name="mappingContextTemplate">
        /// The mapping context template. If <b>null</b>, then the <see cref="DefaultMappingContextTemplate"/> is used.
        /// </param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAMapper([NotNull] DAMappingProvider mappingProvider, [CanBeNull]DAMappingContext mappingContextTemplate)
            : base(mappingProvider, mappingContextTemplate)
        {
            // This check runs after the base constructor has already received the argument. The
            // base constructor runs first.
            ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAMapper" /> class within the specified container.
        /// </summary>
        /// <param name="container">
        /// The <see cref="IContainer">container</see> that will host the instance.
        /// </param>
        /// <param name="mappingProvider">
        /// The mapping provider. If <b>null</b>, then the <see cref="DefaultMappingProvider"/> is used.
        /// </param>
        /// <param name="mappingContextTemplate">
        /// The mapping context template. If <b>null</b>, then the <see cref="DefaultMappingContextTemplate"/> is used.
        /// </param>
        ///
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAMapper([NotNull] IContainer container, [NotNull] DAMappingProvider mappingProvider, [CanBeNull] DAMappingContext mappingContextTemplate)
            : base(container, mappingProvider, mappingContextTemplate)
        {
            // Both container and provider must be non-null. Only the context template may be null.
            ContractUtils.RequiresNotNull(container, "container");
            ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAMapper other)
        {
            // The public entry point is Equals2, which has already ruled out null and a type
            // mismatch before calling this overload.
            ContractUtils.RequiresNotNull(other, "other");

            // Equality covers base state plus the deferred function, the update-rate limit and the
            // deadband limit. Delegates compare by target and method, and float uses Equals, so
            // two NaN deadbands compare equal. Any field added here must also be added to
            // GetHashCode2.
            return base.Equals(other) &&
                Equals(DeferredMapNodeFunction, other.DeferredMapNodeFunction) &&
                FastestUpdateRate == other.FastestUpdateRate &&
                LowestPercentDeadband.Equals(other.LowestPercentDeadband);
        }

        /// <summary>
        /// Obtains the <see cref="DAVtq"/> provided by the linking target of the mapping.
        /// </summary>
        /// <param name="vtqMapping">The mapping used to provide the VTQ.</param>
        ///
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static DAVtq ObtainItemVtq([NotNull] DAItemMapping vtqMapping)
        {
            // The mapping's linking target must already hold a DAVtq. The cast throws
            // InvalidCastException for any other type.
            ContractUtils.RequiresNotNull(vtqMapping, "vtqMapping");
            Contract.Requires(vtqMapping.LinkingTarget != null);
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            return (DAVtq)vtqMapping.LinkingTarget;
        }

        /// <summary>
        /// Obtains a virtual <see cref="DAVtq"/> based on the mappings and their linking targets.
        /// </summary>
        /// <param name="valueMapping">The mapping used to provide a VTQ's value component.</param>
        /// <param name="timestampMapping">The mapping used to provide a VTQ's timestamp component.</param>
        /// <param name="timestampLocalMapping">The mapping used to provide a VTQ's local timestamp component.</param>
        /// <param name="qualityMapping">The mapping used to provide a VTQ's quality component.</param>
        ///
        ///
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static DAVtq ObtainItemVtq([NotNull] DAItemMapping valueMapping,
            [CanBeNull] DAItemMapping timestampMapping, [CanBeNull] DAItemMapping timestampLocalMapping,
            [NotNull] DAItemMapping qualityMapping)
        {
            ContractUtils.RequiresNotNull(valueMapping, "valueMapping");
            // At least one timestamp mapping is required. Either the normal or the local timestamp
            // may be missing, but not both.
            Contract.Requires((timestampMapping != null) || (timestampLocalMapping != null));
            ContractUtils.RequiresNotNull(qualityMapping, "qualityMapping");
            // Every supplied mapping must already carry a linking target, because the values are
            // read straight from those targets.
            Contract.Requires(valueMapping.LinkingTarget != null);
            Contract.Requires(timestampMapping == null || timestampMapping.LinkingTarget != null);
            Contract.Requires(timestampLocalMapping == null || timestampLocalMapping.LinkingTarget != null);
            Contract.Requires(qualityMapping.LinkingTarget != null);
            ContractUtils.EnsuresNotNullResult<DAVtq>();

            // An absent timestamp mapping becomes a null DateTime?, which is passed as such. The
            // quality target is unboxed as DAQuality and the timestamps as DateTime, so each
            // target must hold exactly that type.
            return new DAVtq(valueMapping.LinkingTarget,
                timestampMapping == null ? null : (DateTime?)timestampMapping.LinkingTarget,
                timestampLocalMapping == null ? null : (DateTime?)timestampLocalMapping.LinkingTarget,
                (DAQuality)qualityMapping.LinkingTarget);
        }

        #endregion

        #region Private and internal methods

        /// <summary>
        /// Obtains the already mapped node.
        /// </summary>
        /// <param name="mappingContext">The context information used in the operation.</param>
        ///
        [NotNull]
        internal object DeferredMapNode([NotNull] DAMappingContext mappingContext)
        {
            // This requires DeferredMapNodeFunction to be set. The call invokes it directly, and
            // the result must be non-null.
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            ContractUtils.EnsuresNotNullResult<object>();

            return DeferredMapNodeFunction(mappingContext);
        }

        /// <summary>
        /// This invariant is checked by the Code Contracts rewriter on public member exit. It
        /// covers the static default provider, which the setter keeps non-null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(_defaultMappingProvider != null);
        }

        /// <summary>
        /// An exact runtime-type match is required, so a derived mapper never equals a base-typed
        /// instance with the same fields. This keeps equality symmetric.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != GetType()) { return false; }
            return Equals((DAMapper)obj);
        }

        /// <summary>
        /// This combines base hash with each field compared in Equals, using multiplier 397 and
        /// XOR. For example, base 1 and rate 0 give 397, which is then mixed with the remaining
        /// fields. A null deferred function contributes 0.
        /// </summary>
        protected override int GetHashCode2()
        {
            int result = base.GetHashCode2();
            result = (result * 397) ^ (DeferredMapNodeFunction != null ? DeferredMapNodeFunction.GetHashCode() : 0);
            result = (result * 397) ^ FastestUpdateRate;
            result = (result * 397) ^ LowestPercentDeadband.GetHashCode();
            return result;
        }

        #endregion
    }
}
