using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

#region Using Directives

using BriviNex.EasyOpc.LiveMapping;

#endregion

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	#region Class DAMapper

	/// <summary>
	/// Performs live OPC-DA mapping.
	/// </summary>
	[ComVisible(false)]
	[ContractClass(typeof(DAMapperContract))]
	[Designable]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxItem(false)]
	public abstract class DAMapper : CommonMapper, IValueEquatable
	{
		#region Private Static Fields

		/// <summary>
		/// Starts out as the shared provider so the not-null class invariant holds before any
		/// setter runs.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private static DAMappingProvider _defaultMappingProvider =
			DAMappingProvider.SharedInstance;
		/// <summary>
		/// Null until assigned; a mapper built without an explicit template then has nothing to
		/// copy from this static.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private static DAMappingContext _defaultMappingContextTemplate;
		#endregion

		#region Protected Instance Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DAMapper"/> class.
		/// </summary>
		/// <param name="mapper">
		/// The <see cref="DAMapper"/> containing the parameters.
		/// </param>
		/// <remarks>
		///   <note type="implementers">
		///     <para>
		///       This constructor is suitable for downcalls from other constructors, to be used as their first action.
		///     </para>
		///     <para>
		///       This constructor avoids calling overridable member functions within the constructor.
		///     </para>
		///   </note>
		/// </remarks>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected DAMapper([NotNull] DAMapper mapper)
			: base(mapper)
		{
			// The base constructor runs before this check, so the base receives the argument
			// before null is rejected here.
			ContractUtils.RequiresNotNull(mapper, nameof(mapper));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAMapper"/> class.
		/// </summary>
		/// <param name="mappingProvider">The mapping provider.</param>
		/// <param name="mappingContextTemplate">The mapping context template.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected DAMapper([NotNull] DAMappingProvider mappingProvider, [CanBeNull] DAMappingContext mappingContextTemplate)
			: base(mappingProvider, mappingContextTemplate)
		{
			// The contract is stated after the base call; the base constructor is handed the
			// provider first.
			ContractUtils.RequiresNotNull(mappingProvider, nameof(mappingProvider));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DAMapper" /> class.
		/// </summary>
		/// <param name="container">
		/// The <see cref="System.ComponentModel.IContainer" />
		/// to which this component will be added.
		/// </param>
		/// <param name="mappingProvider">The mapping provider.</param>
		/// <param name="mappingContextTemplate">The mapping context template.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected DAMapper([NotNull] IContainer container, [NotNull] DAMappingProvider mappingProvider, [CanBeNull] DAMappingContext mappingContextTemplate)
			: base(container, mappingProvider, mappingContextTemplate)
		{
			// Both container and provider must be non-null; the context template alone may be
			// null.
			ContractUtils.RequiresNotNull(container, nameof(container));
			ContractUtils.RequiresNotNull(mappingProvider, nameof(mappingProvider));
		}

		#endregion

		#region Abstract Overridable Methods

		/// <summary>
		/// Creates an item mapping instance.
		/// </summary>
		/// <param name="parent">
		/// A mapping the <strong>ItemMapping</strong> shall share its source with;
		/// can be <strong>null</strong> if there is no such mapping.
		/// </param>
		/// <param name="itemAttribute">
		/// The item mapping attribute describing the item mapping.
		/// </param>
		/// <returns>
		/// The item mapping.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected internal abstract DAItemMapping CreateItemMapping([CanBeNull] AbstractMapping parent, [NotNull] DAItemAttribute itemAttribute);

		/// <summary>
		/// Creates an item source described by the specified member mapping definition.
		/// </summary>
		/// <param name="mappingContext">
		/// The mapping context.
		/// </param>
		/// <param name="memberMappingDefinition">
		/// The member mapping definition.
		/// </param>
		/// <returns>
		/// An <strong>ItemSource</strong> instance; or <strong>null</strong>.
		/// </returns>
		[CanBeNull]
		protected internal abstract DAItemSource CreateItemSource([NotNull] DAMappingContext mappingContext,
			[NotNull] DAMemberMappingDefinition memberMappingDefinition);

		/// <summary>
		/// Creates a property mapping instance.
		/// </summary>
		/// <param name="parent">
		/// A mapping the <strong>PropertyMapping</strong> shall share its source with;
		/// can be <strong>null</strong> if there is no such mapping.
		/// </param>
		/// <param name="propertyAttribute">
		/// The property mapping attribute describing the property mapping.
		/// </param>
		/// <returns>
		/// The property mapping.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected internal abstract DAPropertyMapping CreatePropertyMapping([CanBeNull] AbstractMapping parent, [NotNull] DAPropertyAttribute propertyAttribute);

		/// <summary>
		/// Creates a property source described by the specified member mapping definition.
		/// </summary>
		/// <param name="mappingContext">
		/// The mapping context.
		/// </param>
		/// <param name="memberMappingDefinition">
		/// The member mapping definition.
		/// </param>
		/// <returns>
		/// A <strong>PropertySource</strong> instance; or <strong>null</strong>.
		/// </returns>
		[CanBeNull]
		protected internal abstract DAPropertySource CreatePropertySource([NotNull] DAMappingContext mappingContext,
			[NotNull] DAMemberMappingDefinition memberMappingDefinition);

		/// <summary>
		/// Creates a folder mapping instance.
		/// </summary>
		/// <param name="parent">
		/// A mapping the <strong>FolderMapping</strong> shall share its source with;
		/// can be <strong>null</strong> if there is no such mapping.
		/// </param>
		/// <param name="folderAttribute">
		/// The folder mapping attribute describing the folder mapping.
		/// </param>
		/// <returns>
		/// The folder mapping.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected internal abstract DAFolderMapping CreateFolderMapping([CanBeNull] AbstractMapping parent, [NotNull] DAFolderAttribute folderAttribute);

		/// <summary>
		/// Creates a folder source described by the specified member mapping definition.
		/// </summary>
		/// <param name="mappingContext">
		/// The mapping context.
		/// </param>
		/// <param name="memberMappingDefinition">
		/// The member mapping definition.
		/// </param>
		/// <returns>
		/// A <strong>FolderSource</strong> instance; or <strong>null</strong>.
		/// </returns>
		[CanBeNull]
		protected internal abstract DAFolderSource CreateFolderSource([NotNull] DAMappingContext mappingContext,
			[NotNull] DAMemberMappingDefinition memberMappingDefinition);

		#endregion

		#region Ensures

		/// <summary>
		/// Obtains item VTQ from the specified mapping.
		/// </summary>
		/// <param name="vtqMapping">
		/// The VTQ mapping.
		/// </param>
		/// <returns>
		/// Modified value.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected static DAVtq ObtainItemVtq([NotNull] DAItemMapping vtqMapping)
		{
			ContractUtils.RequiresNotNull(vtqMapping, nameof(vtqMapping));
			Contract.Requires(vtqMapping.LinkingTarget != null);
			ContractUtils.EnsuresNotNullResult<DAVtq>();
			var vtq = (DAVtq)vtqMapping.GetTargetValue(typeof(DAVtq));
			if (vtq == null)
				throw new ExecutionException(Resource1.DAMapper_ObtainVtq_VtqIsNull);
			return vtq;
		}

		/// <summary>
		/// Obtains item VTQ from the specified mapping.
		/// </summary>
		/// <param name="valueMapping">
		/// The value mapping.
		/// </param>
		/// <param name="timestampMapping">
		/// The timestamp mapping; can be <c>null</c> if there is a local mapping.
		/// </param>
		/// <param name="timestampLocalMapping">
		/// The local timestamp mapping; can be <c>null</c> if there is a "normal" mapping.
		/// </param>
		/// <param name="qualityMapping">
		/// The quality mapping.
		/// </param>
		/// <returns>
		/// Modified value.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected static DAVtq ObtainItemVtq([NotNull] DAItemMapping valueMapping, [CanBeNull] DAItemMapping timestampMapping,
			[CanBeNull] DAItemMapping timestampLocalMapping, [NotNull] DAItemMapping qualityMapping)
		{
			ContractUtils.RequiresNotNull(valueMapping, nameof(valueMapping));
			// At least one timestamp source is required; either the normal or the local timestamp
			// mapping may be null, but not both.
			Contract.Requires((timestampMapping != null) || (timestampLocalMapping != null));
			ContractUtils.RequiresNotNull(qualityMapping, nameof(qualityMapping));
			Contract.Requires(valueMapping.LinkingTarget != null);
			// Each timestamp mapping that is supplied must already be linked to a target.
			Contract.Requires((timestampMapping == null) || (timestampMapping.LinkingTarget != null));
			Contract.Requires((timestampLocalMapping == null) || (timestampLocalMapping.LinkingTarget != null));
			Contract.Requires(qualityMapping.LinkingTarget != null);
			ContractUtils.EnsuresNotNullResult<DAVtq>();
			object value = valueMapping.GetTargetValue(valueMapping.ItemType);
			var timestamp = (DateTime?)timestampMapping?.GetTargetValue(typeof(DateTime));
			if ((timestampMapping != null) && (timestamp == null))
				throw new ExecutionException(Resource1.DAMapper_ObtainItemVtq_TimestampIsNull);
			var timestampLocal = (DateTime?)timestampLocalMapping?.GetTargetValue(typeof(DateTime));
			if ((timestampLocalMapping != null) && (timestampLocal == null))
				throw new ExecutionException(Resource1.DAMapper_ObtainItemVtq_TimestampLocalIsNull);
			var quality = (DAQuality)qualityMapping.GetTargetValue(typeof(DAQuality));
			if (quality == null)
				throw new ExecutionException(Resource1.DAMapper_ObtainItemVtq_QualityIsNull);
			// The UTC timestamp wins when both are mapped.
			return new DAVtq(value, timestamp ?? timestampLocal.Value.ToUniversalTime(), quality);
		}

		#endregion

		#region Invariants

		/// <summary>
		/// Holds for the whole type: the default provider can never be observed as null, which is
		/// why its setter rejects null.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(_defaultMappingProvider != null);
		}

		#endregion

		#region Public Static Properties

		/// <summary>
		/// Gets or sets the default value of the <see cref="P:BriviNex.EasyOpc.DataAccess.LiveMapping.DAMapper.MappingProvider"/>
		/// property that shall be automatically assigned on construction, when the mapping provider is not specified
		/// explicitly.
		/// </summary>
		/// <value>
		/// The default value of the
		/// <see cref="P:BriviNex.EasyOpc.DataAccess.LiveMapping.DAMapper.MappingProvider"/> property.
		/// </value>
		[NotNull]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof (ArgumentNullException))]
		public static DAMappingProvider DefaultMappingProvider
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAMappingProvider>();
				return _defaultMappingProvider;
			}
			set
			{
				// Null is rejected so the class invariant on the default provider keeps holding.
				ContractUtils.RequiresNotNull(value, nameof(value));
				_defaultMappingProvider = value;
			}
		}

		/// <summary>
		/// Gets or sets the default value of the
		/// <see cref="P:BriviNex.EasyOpc.DataAccess.LiveMapping.DAMapper.MappingContextTemplate"/> property that shall be
		/// automatically assigned on construction, when the mapping context template is not specified
		/// explicitly.
		/// </summary>
		/// <value>
		/// The default value of the
		/// <see cref="P:BriviNex.EasyOpc.DataAccess.LiveMapping.DAMapper.MappingContextTemplate"/> property.
		/// </value>
		[PropertyBehavior(true)]
		[CanBeNull]
		public static DAMappingContext DefaultMappingContextTemplate
		{
			// Unlike the provider, the default template may be null; no invariant covers it.
			get => _defaultMappingContextTemplate;
			set => _defaultMappingContextTemplate = value;
		}

		#endregion

		#region Public Instance Properties

		/// <summary>
		/// Gets or sets the fastest update rate allowed by this mapper.
		/// </summary>
		/// <value>
		/// The fastest update rate; use zero for no limit.
		/// </value>
		[PropertyBehavior(true)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DefaultValue(0)]
		[Description("The fastest update rate allowed by this mapper.")]
		public int FastestUpdateRate { get; set; }

		/// <summary>
		/// Gets or sets the lowest percent deadband allowed by this mapper.
		/// </summary>
		/// <value>
		/// The lowest percent deadband; use zero for no limit.
		/// </value>
		[PropertyBehavior(true)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DefaultValue(0.0f)]
		[Description("The lowest percent deadband allowed by this mapper.")]
		public float LowestPercentDeadband{ get; set; }

		/// <summary>
		/// Gets or sets the mapping context template.
		/// </summary>
		/// <value>
		/// The mapping context template.
		/// </value>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="value"/> is <strong>null</strong>.
		/// </exception>
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public DAMappingContext MappingContextTemplate
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAMappingContext>();
				return (DAMappingContext)base.MappingContextTemplate;
			}
			set
			{
				// Null is refused, so a mapper's template, once set, can never be cleared.
				ContractUtils.RequiresNotNull(value, nameof(value));
				base.MappingContextTemplate = value;
			}
		}

		/// <summary>
		/// Gets the mapping provider.
		/// </summary>
		/// <value>
		/// The mapping provider.
		/// </value>
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[Browsable(false)]
		[NotNull]
		public DAMappingProvider MappingProvider
		{
			get
			{
				// Read-only here; the provider is fixed by the constructors and promised non-null.
				ContractUtils.EnsuresNotNullResult<DAMappingProvider>();
				return (DAMappingProvider)base.MappingProvider;
			}
		}

		/// <summary>
		/// Gets or sets a function to be called by the common mapper to map target nodes.
		/// </summary>
		/// <value>
		/// A function to be called by the common mapper to map target nodes.
		/// </value>
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[CanBeNull]
		public Func<DAMappingContext, object> DeferredMapNodeFunction { get; set; }

		#endregion

		#region Non-Public Instance Methods

		/// <summary>
		/// Calls a delegate to map target nodes.
		/// </summary>
		/// <param name="mappingContext">
		/// The mapping context.
		/// </param>
		/// <returns>
		/// An enumeration of mapped target objects.
		/// </returns>
		[NotNull]
		internal object DeferredMapNode([NotNull] DAMappingContext mappingContext)
		{
			ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
			ContractUtils.EnsuresNotNullResult<object>();
			if (DeferredMapNodeFunction == null)
				throw new MappingException(Resource1.DAMapper_DeferredMapNode_NotConfigured);
			return DeferredMapNodeFunction(mappingContext);
		}

		#endregion

		#region IValueEquatable

		/// <summary>
		/// Determines whether the
		/// <strong>Object</strong> instance is equal to a specified object.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public bool ValueEquals(object other)
		{
			// Null never equals an instance, so the comparison is not symmetric with a null on the
			// left.
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// Exact runtime types must match; a derived mapper never equals its base type, which
			// keeps the relation symmetric.
			if (other.GetType() != GetType())
				return false;

			// The cast holds because the type check above guarantees other is the same concrete
			// type.
			return ValueEquals((DAMapper) other);
		}

		/// <summary>
		/// Returns a value indicating whether this instance and a specified other object represent equal values.
		/// </summary>
		/// <param name="other">The object to compare with.</param>
		/// <returns>
		/// true if this instance and <paramref name="other" /> represent equal values; otherwise, false.
		/// </returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool ValueEquals([NotNull] DAMapper other)
		{
			ContractUtils.RequiresNotNull(other, nameof(other));
			return base.ValueEquals(other) &&
				Equals(DeferredMapNodeFunction, other.DeferredMapNodeFunction) &&
				FastestUpdateRate == other.FastestUpdateRate &&
				LowestPercentDeadband.Equals(other.LowestPercentDeadband);
		}
		#endregion
	}
		#endregion
}
