using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// A live-mapping mapper that maps data to a mapping provider.
	/// </summary>
	[ToolboxItem(false)]
	[Designable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CommonMapper : AbstractMapper, BriviNex.BaseLib.IValueEquatable
	{
		#region Construction

		/// <summary>
		/// Constructor that takes an existing mapper.
		/// </summary>
		protected CommonMapper([NotNull] CommonMapper mapper)
			 : base(Always.PassThroughNonNull(mapper, nameof(mapper)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		protected CommonMapper([NotNull] CommonMappingProvider mappingProvider,
			[CanBeNull] CommonMappingContext mappingContextTemplate)
			: base(Always.PassThroughNonNull(mappingProvider, nameof(mappingProvider)), mappingContextTemplate)
		{
		}

		/// <summary>
		/// Constructor that takes other container.
		/// </summary>
		protected CommonMapper([NotNull] System.ComponentModel.IContainer container, [NotNull] CommonMappingProvider mappingProvider,
			[CanBeNull] CommonMappingContext mappingContextTemplate)
			 : base(Always.PassThroughNonNull(container, nameof(container)),
			Always.PassThroughNonNull(mappingProvider, nameof(mappingProvider)), mappingContextTemplate)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the context for mapping that this mapper uses for automatically resolving mappings between members.
		/// </summary>
		/// <remarks>
		/// The context contains all the necessary information except the data source and the target for mapping.
		/// It is a template that is cloned for mapping between individual members,
		/// and is not changed during mapping.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException"><paramref name="value"/> is a null reference (<b>Nothing</b> in Visual Basic).</exception>
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[Browsable(false)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public new CommonMappingContext MappingContextTemplate
		{
			// The cast assumes the base holds a CommonMappingContext. The setter below accepts
			// only that type, and the constructors take only that type.
			get { return (CommonMappingContext) base.MappingContextTemplate; }
			set
			{
				// Null is rejected here, so the getter's non-null contract holds.
				Always.RequiresNotNull(value, nameof(value));
				base.MappingContextTemplate = value;
			}
		}

		/// <summary>
		/// Gets value of <see cref="AbstractMapper.MappingProvider"/>.
		/// </summary>
		[Browsable(false)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public new CommonMappingProvider MappingProvider
		{
			// The constructors accept only a CommonMappingProvider, so this cast matches what was
			// passed in.
			get { return (CommonMappingProvider) base.MappingProvider; }
		}

		#endregion

		#region Overrides

		#region Object
		#endregion
		#endregion

		#region IValueEquatable interface

		/// <summary>
		/// Value-based (deep) equality comparison.
		/// </summary>
		/// <param name="other">The object to compare to.</param>
		/// <returns>Boolean value indicating whether this instance is value-equal to the other instance.</returns>
		public bool ValueEquals(object? other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// An exact type match is required, so a base instance and a derived instance are never
			// value-equal, whichever way round they are compared.
			if (other.GetType() != this.GetType()) return false;
			return this.ValueEquals((CommonMapper) other);
		}

		/// <summary>
		/// Value-based (deep) equality comparison.
		/// </summary>
		/// <param name="other">The object to compare to.</param>
		/// <returns>Boolean value indicating whether this instance is value-equal to the other instance.</returns>
		protected bool ValueEquals([NotNull] CommonMapper other)
		{
			Always.RequiresNotNull(other, nameof(other));
			if (ReferenceEquals(other, this)) return true;
			// This class adds no state of its own, so equality comes down entirely to the base
			// comparison.
			return base.ValueEquals(other);
		}

		#endregion

		#region Internal implementation

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion
	}
}
