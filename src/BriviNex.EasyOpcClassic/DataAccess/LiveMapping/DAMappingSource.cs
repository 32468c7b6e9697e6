using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the source for an OPC DA mapping.
	/// </summary>
	[ComVisible(false)]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public abstract class DAMappingSource : CommonMappingSource
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected DAMappingSource(
			[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor
			) : base(serverDescriptor)
		{
			// The server descriptor is checked after the base constructor has already used it.
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			// Set only here, so the descriptor stays non-null for the object's lifetime.
			this.NodeDescriptor = nodeDescriptor;
		}

		/// <summary>
		/// The descriptor of the OPC node involved in the operation.
		/// </summary>
		[Description("The descriptor of the OPC node involved in the operation.")]
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		public DANodeDescriptor NodeDescriptor { get; private set; }

		/// <summary>
		/// Overridden to implement equality based on value rather than identity.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Null never equals an instance; the same reference always does.
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact runtime types must match, so instances of two different subclasses with equal
			// descriptors are still unequal.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((DAMappingSource) obj);
		}

		/// <summary>
		/// Overridden to support comparison by value, rather than by identity.
		/// </summary>
		public override int GetHashCode()
		{
			// Combines the base hash with the node descriptor hash, so equal sources hash alike as
			// long as the base hash is value-based.
			return base.GetHashCode()*397 ^ this.NodeDescriptor.GetHashCode();
		}

		/// <summary>
		/// Tests for specific type equality by value, rather than by identity.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] DAMappingSource other)
		{
			ContractUtils.RequiresNotNull(other, nameof(other));
			// Both the common part and the node descriptor must match.
			return Equals((CommonMappingSource) other) && this.NodeDescriptor.Equals(other.NodeDescriptor);
		}

		/// <summary>
		/// Goes through the static object.Equals, so two nulls compare equal and a single null
		/// compares unequal without throwing.
		/// </summary>
		public static bool operator ==([CanBeNull] DAMappingSource left, [CanBeNull] DAMappingSource right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] DAMappingSource left, [CanBeNull] DAMappingSource right)
		{
			return !Equals(left, right);
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// NodeDescriptor has no public setter, so only the constructor can break this.
			Contract.Invariant(this.NodeDescriptor != null);
		}
	}
}
