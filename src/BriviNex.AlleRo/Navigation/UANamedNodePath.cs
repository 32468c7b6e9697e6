using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BaseLib = BriviNex.BaseLib;
using BaseSerialization = BriviNex.BaseLib.Runtime.Serialization;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Navigation
{
	#region UANamedNodePath class

	/// <summary>
	/// A UA named node path (a base node descriptor with string path elements).
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[Description("An OPC UA named node path (a base node descriptor with string path elements).")]
	[DisplayName("OPC-UA Named Node Path")]
	public class UANamedNodePath : BaseLib.Info
	{
		#region Fields

		/// <summary>
		/// The base (starting) node descriptor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UANodeDescriptor _baseNodeDescriptor;

		/// <summary>
		/// The path elements.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		private IReadOnlyList<String> _pathElements;

		#endregion

		#region Construction

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public UANamedNodePath()
		{
			// The default instance is the null path: a null base descriptor and no elements.
			_baseNodeDescriptor = new UANodeDescriptor();
			_pathElements = Array.Empty<string>();
		}


		/// <summary>
		/// Clone constructor. Creates a new instance based on an existing instance.
		/// </summary>
		/// <param name="namedNodePath">The instance to clone. Must not be <c>null</c>.</param>
		public UANamedNodePath([NotNull] UANamedNodePath namedNodePath)
			: this(new UANodeDescriptor(BaseLib.Diagnostics.Always.PassThroughNonNull(namedNodePath, nameof(namedNodePath)).BaseNodeDescriptor),
				new List<String>(BaseLib.Diagnostics.Always.PassThroughNonNull(namedNodePath, nameof(namedNodePath)).PathElements))
		{
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="nodeDescriptor">
		/// The value to assign to the <see cref="BaseNodeDescriptor"/> property. Must not be <c>null</c>.
		/// </param>
		public UANamedNodePath([NotNull] UANodeDescriptor nodeDescriptor)
			: this(BaseLib.Diagnostics.Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
				Array.Empty<string>())
		{
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="baseNodeDescriptor">
		/// The value to assign to the <see cref="BaseNodeDescriptor"/> property. Must not be <c>null</c>.
		/// </param>
		/// <param name="pathElements">
		/// The value to assign to the <see cref="PathElements"/> property. Must not be <c>null</c>.
		/// </param>
		public UANamedNodePath([NotNull] UANodeDescriptor baseNodeDescriptor,
			[ItemNotNull] [NotNull] IReadOnlyList<String> pathElements)
		{
			BaseLib.Diagnostics.Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));
			BaseLib.Diagnostics.Always.RequiresAllNotNull(pathElements, nameof(pathElements));

			_baseNodeDescriptor = baseNodeDescriptor;
			// The list is kept by reference. The clone constructor passes in a fresh List so
			// clones do not share elements with their source.
			_pathElements = pathElements;
		}

		#endregion

		#region Equality comparison

		/// <summary>
		/// Value equality comparison operator.
		/// </summary>
		/// <param name="left">Left-hand operand.</param>
		/// <param name="right">Right-hand operand.</param>
		/// <returns>True if they are equal, false otherwise.</returns>
		public static bool operator ==([CanBeNull] UANamedNodePath left, [CanBeNull] UANamedNodePath right)
		{
			// We can use object.Equals, because it handles nulls by comparing by reference
			return Equals(left, right);
		}


		/// <summary>
		/// Value inequality comparison operator.
		/// </summary>
		/// <param name="left">Left-hand operand.</param>
		/// <param name="right">Right-hand operand.</param>
		/// <returns>True if they are not equal, false otherwise.</returns>
		public static bool operator !=([CanBeNull] UANamedNodePath left, [CanBeNull] UANamedNodePath right)
		{
			// We can use object.Equals, because it handles nulls by comparing by reference
			return !Equals(left, right);
		}

		#endregion


		/// <summary>
		/// Deserialization constructor (for binary serialization, remoting, and similar). This is an implementation of ISerializable.
		/// See http://msdn.microsoft.com/en-us/library/system.runtime.serialization.iserializable.aspx .
		/// </summary>
		/// <param name="info">Serialization data - real type, version, plus the object data.</param>
		/// <param name="context">Serialization context (not used).</param>
		protected UANamedNodePath([NotNull] SerializationInfo info, StreamingContext context)
			: base(BaseLib.Diagnostics.Always.PassThroughNonNull(info, nameof(info)), context)
		{
			_baseNodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>("BaseNodeDescriptor");
			// The key names must match GetObjectData. The list comes back as whatever concrete
			// list type was serialized.
			_pathElements = info.GetObjectNotNull<IReadOnlyList<String>>("PathElements");
		}


		#region Null instance

		/// <summary>
		/// Creates a new instance of the <see cref="UANamedNodePath"/> class that represents a <c>null</c> value
		/// (expressed by the <c>IsNull</c> property being <c>true</c>). It is represented by the most trivial
		/// instance of the class, i.e. the instance that was created by calling the argument-less class constructor.
		/// </summary>
		/// <value>Instance of the <see cref="UANamedNodePath"/> class that represents a <c>null</c> value.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UANamedNodePath Null
		{
			get => new UANamedNodePath();
		}

		#endregion


		/// <summary>
		/// Implicit conversion from <see cref="UANodeDescriptor"/>.
		/// </summary>
		/// <param name="nodeDescriptor">Instance to convert from.</param>
		/// <returns>Result of the conversion.</returns>
		[ContractAnnotation("null => null; notnull => notnull")]
		[CanBeNull]
		public static implicit operator UANamedNodePath([CanBeNull] UANodeDescriptor nodeDescriptor)
		{
			if (nodeDescriptor != null)
				return FromUANodeDescriptor(nodeDescriptor);

			return null;
		}


		/// <summary>
		/// Creates a new instance of the <see cref="UANamedNodePath"/> class based on an instance of the
		/// <see cref="UANodeDescriptor"/> class. The presumed intention is to convert from the base node descriptor class.
		/// </summary>
		/// <param name="nodeDescriptor">The instance to convert from. Must not be <c>null</c>.</param>
		/// <returns>
		/// A new instance of the <see cref="UANamedNodePath"/> class with the given base node descriptor and no path elements.
		/// </returns>
		[NotNull]
		public static UANamedNodePath FromUANodeDescriptor([NotNull] UANodeDescriptor nodeDescriptor)
		{
			return new UANamedNodePath(BaseLib.Diagnostics.Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)));
		}


		#region Properties

		/// <summary>
		/// The base (starting) node of the path.
		/// </summary>
		[Description("The base (starting) node of the path.")]
		[DisplayName("Base Node Descriptor")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException)),
		 Testing.PropertyBehavior(true)]
		[NotNull]
		public UANodeDescriptor BaseNodeDescriptor
		{
			get => _baseNodeDescriptor;
			set => _baseNodeDescriptor = BaseLib.Diagnostics.Always.PassThroughNonNull(value, nameof(value));
		}


		/// <summary>
		/// Determines whether this path is an empty named node path.
		/// </summary>
		/// <value><c>true</c> if this is an empty named node path, <c>false</c> otherwise.</value>
		[DefaultValue(true)]
		[Description("Determines whether this path is an empty named node path.")]
		[DisplayName("Is Empty")]
		public bool IsEmpty
		{
			// Empty concerns only the elements and is independent of IsNull. A path can be
			// non-null and empty (just a base node), or null and non-empty.
			get => PathElements.Count == 0;
		}


		/// <summary>
		/// Determines whether this path is a null named node path.
		/// </summary>
		/// <value><c>true</c> if this is a null named node path, <c>false</c> otherwise.</value>
		[DefaultValue(true)]
		[Description("Determines whether this path is a null named node path.")]
		[DisplayName("Is Null")]
		public bool IsNull
		{
			// Nullness depends only on the base descriptor. Elements without a base node still
			// make a null path.
			get => BaseNodeDescriptor.IsNull;
		}


		/// <summary>
		/// The path elements of the named node path, i.e. the names of nodes from the base node forwards.
		/// </summary>
		[Description("The path elements of the named node path, i.e. the names of nodes from the base node forwards.")]
		[DisplayName("Path Elements")]
		[ItemNotNull]
		[Testing.InvalidValue(null, typeof(ArgumentNullException)),
		 Testing.PropertyBehavior(true)]
		[NotNull]
		public IReadOnlyList<String> PathElements
		{
			get => _pathElements;
			set => _pathElements = BaseLib.Diagnostics.Always.PassThroughAllNonNull(value, nameof(value));
		}


		/// <summary>
		/// Gets a string representation of the path, with elements separated by forward slashes.
		/// </summary>
		[DefaultValue("/")]
		[Description("Gets a string representation of the path, with elements separated by forward slashes.")]
		[DisplayName("Path String")]
		[NotNull]
		public String PathString
		{
			// Elements ["A", "B"] give "/A/B". No elements give "/". Elements are joined as they
			// are, with no escaping of slashes inside names.
			get => "/" + String.Join("/", _pathElements);
		}


		#endregion

		#region Overrides

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
		/// <returns>True if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.</returns>
		public override bool Equals(Object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (obj.GetType() != GetType())
				return false;

			return Equals((UANamedNodePath) obj);
		}


		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ _baseNodeDescriptor.GetHashCode();
				// The elements are folded in order, so reordering them changes the hash. For
				// example, ["A","B"] and ["B","A"] hash differently, matching the order-sensitive
				// SequenceEqual in Equals.
				hashCode = (hashCode * 397) ^ _pathElements.Aggregate(0, (current, element) => (current * 397) ^ element.GetHashCode());
				return hashCode;
			}
		}


		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override String ToString()
		{
			// The text takes the elements first and the base node second, the opposite of the
			// field order.
			return
				$"Path \"{BaseLib.Navigation.BrowsePath.FromEnumerable(PathElements)}\" from {BaseNodeDescriptor}";
		}


		/// <summary>
		/// Creates a new instance of the <see cref="UANamedNodePath"/> class that is a deep clone of the current instance.
		/// This is an implementation of the ICloneable interface.
		/// </summary>
		public override Object Clone()
		{
			return DeepClone();
		}


		/// <summary>
		/// Returns the data needed to serialize the current <see cref="Object"/>.
		/// This is used for binary serialization, remoting, and similar.
		/// </summary>
		/// <param name="info">Serialization data - real type, version, plus the object data.</param>
		/// <param name="context">Serialization context (not used).</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

			// Call our base
			base.GetObjectData(info, context);

			// This is all we need to do.
			info.AddValue("BaseNodeDescriptor", BaseNodeDescriptor);
			// PathElements is written as whatever list object it currently holds, so that object's
			// type must itself be serializable.
			info.AddValue("PathElements", PathElements);
		}

		#endregion

		#region Protected and Private methods

		/// <summary>
		/// Determines whether the current instance and the specified instance of the same type are equal.
		/// </summary>
		/// <param name="other">The <see cref="Object"/> to compare with the current <see cref="Object"/>. Must not be <c>null</c>.</param>
		/// <returns></returns>
		protected bool Equals([NotNull] UANamedNodePath other)
		{
			BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

			// SequenceEqual compares element by element in order, using ordinal, case-sensitive
			// string equality. Paths of different lengths are never equal.
			return base.Equals(other) && _baseNodeDescriptor.Equals(other._baseNodeDescriptor) && _pathElements.SequenceEqual(other._pathElements);
		}


		/// <summary>
		/// Creates a deep clone of this instance.
		/// </summary>
		[NotNull]
		private UANamedNodePath DeepClone()
		{
			return new UANamedNodePath(this);
		}


		/// <summary>
		/// An always-active weak contract enforcer.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// None required
		}

		/// <summary>
		/// Resets the value of the <c>BaseNodeDescriptor</c> property to the default value.
		/// </summary>
		private void ResetBaseNodeDescriptor()
		{
			BaseNodeDescriptor = UANodeDescriptor.Null;
		}


		/// <summary>
		/// Determines whether the <c>BaseNodeDescriptor</c> property should be serialized.
		/// </summary>
		private bool ShouldSerializeBaseNodeDescriptor()
		{
			return !BaseNodeDescriptor.IsNull;
		}


		/// <summary>
		/// Resets the value of the <c>PathElements</c> property to the default value.
		/// </summary>
		private void ResetPathElements()
		{
			// Resets to a new empty list so later resets never share one list between instances.
			PathElements = new List<String>();
		}


		/// <summary>
		/// Determines whether the <c>PathElements</c> property should be serialized.
		/// </summary>
		private bool ShouldSerializePathElements()
		{
			// Elements are written out by designer serialization only when there is at least one.
			return PathElements.Count != 0;
		}

		#endregion
	}

	#endregion
}
