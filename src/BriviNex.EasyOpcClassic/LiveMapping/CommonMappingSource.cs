using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// A live-mapping mapping source (source data together with mapping context)
	/// that exposes OPC-related static parameters for mapping.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CommonMappingSource : AbstractMappingSource
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		protected CommonMappingSource([NotNull] ServerDescriptor serverDescriptor)
		{
			Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
			// The descriptor is required and can only be set here, so it is never null afterwards.
			// That lets GetHashCode call it without a null check.
			this.ServerDescriptor = serverDescriptor;
		}

		#endregion

		#region Operator overloads

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns><b>true</b> if the operands are equal, <b>false</b> otherwise.</returns>
		public static bool operator ==([CanBeNull] CommonMappingSource left, [CanBeNull] CommonMappingSource right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns><b>false</b> if the operands are equal, <b>true</b> otherwise.</returns>
		public static bool operator !=([CanBeNull] CommonMappingSource left, [CanBeNull] CommonMappingSource right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The OPC server involved in the operation.
		/// </summary>
		[Description("The OPC server involved in the operation.")]
		[DisplayName("Server Descriptor")]
		[NotNull]
		public ServerDescriptor ServerDescriptor { get; }

		#endregion

		#region Overrides

		#region Object

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>Boolean value indicating whether this instance is value-equal to the other instance.</returns>
		public override bool Equals([CanBeNull] object? obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so two sources of different subclasses are never
			// equal, even when their descriptors match.
			if (obj.GetType() != this.GetType()) return false;
			return this.Equals((CommonMappingSource) obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash depends only on the descriptor, which agrees with the Equals below
			// comparing only the descriptor.
			return this.ServerDescriptor.GetHashCode();
		}

		#endregion
		#endregion

		#region Protected implementation of Equals()

		/// <summary>
		/// Determines whether the specified <see cref="CommonMappingSource"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The mapping source to compare to.</param>
		/// <returns>Boolean value indicating whether this instance is value-equal to the other instance.</returns>
		protected bool Equals([NotNull] CommonMappingSource other)
		{
			Always.RequiresNotNull(other, nameof(other));
			if (ReferenceEquals(this, other)) return true;
			// Equality depends only on the descriptor. Any state a subclass adds is ignored unless
			// the subclass overrides Equals.
			return Equals(other.ServerDescriptor, this.ServerDescriptor);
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
