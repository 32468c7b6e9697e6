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
	#region UANamedNodeDescriptor class

	/// <summary>
	/// A UA named node descriptor (a node specified by a named node path and node name, or specific node descriptor of the node, or both).
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[Description("An OPC UA named node descriptor (a node specified by a named node path and a node name, or by its final node descriptor, or both).")]
	[DisplayName("OPC-UA Named Node Descriptor")]
	public class UANamedNodeDescriptor : BaseLib.Info
	{
		#region Fields

		/// <summary>
		/// Node descriptor that corresponds to the final node,
		/// i.e. logically the same node as given by a combination of <see cref="NamedNodePath"/> and <see cref="NodeName"/>.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UANodeDescriptor _finalNodeDescriptor = new UANodeDescriptor();

		/// <summary>
		/// The named node path, after which the node given by <see cref="NodeName"/> logically follows.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UANamedNodePath _namedNodePath = new UANamedNodePath();

		/// <summary>
		/// The name of the node. The node logically follows after the <see cref="NamedNodePath"/>.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _nodeName = "";

		#endregion

		#region Construction

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public UANamedNodeDescriptor()
		{
			// All in-line
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="namedNodePath">
		/// The value to assign to the <see cref="NamedNodePath"/> property. Must not be <c>null</c>.
		/// </param>
		/// <param name="nodeName">
		/// The value to assign to the <see cref="NodeName"/> property. Must not be <c>null</c>.
		/// </param>
		public UANamedNodeDescriptor([NotNull] UANamedNodePath namedNodePath, [NotNull] String nodeName)
			: this(BaseLib.Diagnostics.Always.PassThroughNonNull(namedNodePath, nameof(namedNodePath)),
				BaseLib.Diagnostics.Always.PassThroughNonNull(nodeName, nameof(nodeName)),
				UANodeDescriptor.Null)
		{
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="namedNodePath">
		/// The value to assign to the <see cref="NamedNodePath"/> property. Must not be <c>null</c>.
		/// </param>
		/// <param name="nodeName">
		/// The value to assign to the <see cref="NodeName"/> property. Must not be <c>null</c>.
		/// </param>
		/// <param name="finalNodeDescriptor">
		/// The value to assign to the <see cref="FinalNodeDescriptor"/> property. Must not be <c>null</c>.
		/// </param>
		public UANamedNodeDescriptor([NotNull] UANamedNodePath namedNodePath, [NotNull] String nodeName,
			[NotNull] UANodeDescriptor finalNodeDescriptor)
		{
			// Note that these checks are also in the Ctor with baseNodeDescriptor.
			BaseLib.Diagnostics.Always.RequiresNotNull(namedNodePath, nameof(namedNodePath));
			BaseLib.Diagnostics.Always.RequiresNotNull(nodeName, nameof(nodeName));
			BaseLib.Diagnostics.Always.RequiresNotNull(finalNodeDescriptor, nameof(finalNodeDescriptor));

			// The arguments are stored as given, not copied, so later changes a caller makes to
			// these objects show through this instance. Use the clone constructor when an
			// independent copy is needed.
			_finalNodeDescriptor = finalNodeDescriptor;
			_namedNodePath = namedNodePath;
			_nodeName = nodeName;
		}


		/// <summary>
		/// Clone constructor. Creates a new instance based on an existing instance.
		/// </summary>
		/// <param name="namedNodeDescriptor">The instance to clone.</param>
		public UANamedNodeDescriptor([NotNull] UANamedNodeDescriptor namedNodeDescriptor)
			: base(BaseLib.Diagnostics.Always.PassThroughNonNull(namedNodeDescriptor, nameof(namedNodeDescriptor)))
		{
			// Descriptor and path are copied through their own clone constructors, so the clone
			// and the source share no mutable state. The node name is a string and is immutable,
			// so sharing it is harmless.
			_finalNodeDescriptor = new UANodeDescriptor(namedNodeDescriptor.FinalNodeDescriptor);
			_namedNodePath = new UANamedNodePath(namedNodeDescriptor.NamedNodePath);
			_nodeName = namedNodeDescriptor.NodeName;
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="finalNodeDescriptor">
		/// The value to assign to the <see cref="FinalNodeDescriptor"/> property. Must not be <c>null</c>.
		/// </param>
		public UANamedNodeDescriptor([NotNull] UANodeDescriptor finalNodeDescriptor)
			: this(UANodeDescriptor.Null, Array.Empty<string>(), String.Empty,
				BaseLib.Diagnostics.Always.PassThroughNonNull(finalNodeDescriptor, nameof(finalNodeDescriptor)))
		{
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="baseNodeDescriptor">
		/// The base node descriptor of the named node path. Must not be <c>null</c>.
		/// </param>
		/// <param name="basePathElements">
		/// The list of the path elements between the base node and the final node.
		/// </param>
		/// <param name="nodeName">
		/// The value to assign to the <see cref="NodeName"/> property. Must not be <c>null</c>.
		/// </param>
		public UANamedNodeDescriptor([NotNull] UANodeDescriptor baseNodeDescriptor,
			[ItemNotNull] [NotNull] IReadOnlyList<String> basePathElements, [NotNull] String nodeName)
			: this(BaseLib.Diagnostics.Always.PassThroughNonNull(baseNodeDescriptor, nameof(baseNodeDescriptor)),
				BaseLib.Diagnostics.Always.PassThroughAllNonNull(basePathElements, nameof(basePathElements)),
				BaseLib.Diagnostics.Always.PassThroughNonNull(nodeName, nameof(nodeName)),
				UANodeDescriptor.Null)
		{
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="baseNodeDescriptor">The base node descriptor to use. Must not be <c>null</c>.</param>
		/// <param name="basePathElements">
		/// The particular element(s) of the path after the <paramref name="baseNodeDescriptor"/>. Must not be <c>null</c>.
		/// </param>
		/// <param name="nodeName">The node name. Must not be <c>null</c>.</param>
		/// <param name="finalNodeDescriptor">The node descriptor. Must not be <c>null</c>.</param>
		public UANamedNodeDescriptor([NotNull] UANodeDescriptor baseNodeDescriptor,
			[ItemNotNull] [NotNull] IReadOnlyList<String> basePathElements, [NotNull] String nodeName,
			[NotNull] UANodeDescriptor finalNodeDescriptor)
		{
			// Checks
			BaseLib.Diagnostics.Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));
			BaseLib.Diagnostics.Always.RequiresAllNotNull(basePathElements, nameof(basePathElements));
			BaseLib.Diagnostics.Always.RequiresNotNull(nodeName, nameof(nodeName));
			BaseLib.Diagnostics.Always.RequiresNotNull(finalNodeDescriptor, nameof(finalNodeDescriptor));

			// The path is built from the base descriptor and the element list. That constructor
			// keeps the list reference, so the caller's list becomes the path's elements.
			_namedNodePath = new UANamedNodePath(baseNodeDescriptor, basePathElements);
			_nodeName = nodeName;
			_finalNodeDescriptor = finalNodeDescriptor;
		}


		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="baseNodeDescriptor">The base node descriptor to use.</param>
		/// <param name="nodeName">The node name.</param>
		public UANamedNodeDescriptor([NotNull] UANodeDescriptor baseNodeDescriptor, [NotNull] String nodeName)
			: this(BaseLib.Diagnostics.Always.PassThroughNonNull(baseNodeDescriptor, nameof(baseNodeDescriptor)),
				Array.Empty<string>(), BaseLib.Diagnostics.Always.PassThroughNonNull(nodeName, nameof(nodeName)))
		{
		}


		/// <summary>
		/// Deserialization constructor (for binary serialization, remoting, and similar). This is an implementation of ISerializable.
		/// See http://msdn.microsoft.com/en-us/library/system.runtime.serialization.iserializable.aspx .
		/// </summary>
		/// <param name="info">Serialization data - real type, version, plus the object data.</param>
		/// <param name="context">Serialization context (not used).</param>
		protected UANamedNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
			: base(BaseLib.Diagnostics.Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// These keys must match the names written in GetObjectData. Renaming either side
			// breaks reading data that was written earlier.
			_finalNodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>("FinalNodeDescriptor");
			_namedNodePath = info.GetObjectNotNull<UANamedNodePath>("NamedNodePath");
			_nodeName = info.GetStringNotNull("NodeName");
		}


		#endregion

		#region Null instance

		/// <summary>
		/// Creates a new instance of the <see cref="UANamedNodeDescriptor"/> class that represents a <c>null</c> value
		/// (expressed by the <c>IsNull</c> property being <c>true</c>). It is represented by the most trivial
		/// instance of the class, i.e. the instance that was created by calling the argument-less class constructor.
		/// </summary>
		/// <value>Instance of the <see cref="UANamedNodeDescriptor"/> class that represents a <c>null</c> value.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UANamedNodeDescriptor Null
		{
			// A new instance is returned on every access, so a caller that mutates the result
			// cannot change the Null value other callers see. Compare with IsNull, not by
			// reference.
			get => new UANamedNodeDescriptor();
		}

		#endregion

		#region Equality comparison

		/// <summary>
		/// Value equality comparison operator.
		/// </summary>
		/// <param name="left">Left-hand operand.</param>
		/// <param name="right">Right-hand operand.</param>
		/// <returns>True if they are equal, false otherwise.</returns>
		public static bool operator ==([CanBeNull] UANamedNodeDescriptor left, [CanBeNull] UANamedNodeDescriptor right)
		{
			// We can use Equals, because it handles nulls by comparing by reference
			return Equals(left, right);
		}


		/// <summary>
		/// Value inequality comparison operator.
		/// </summary>
		/// <param name="left">Left-hand operand.</param>
		/// <param name="right">Right-hand operand.</param>
		/// <returns>True if they are not equal, false otherwise.</returns>
		public static bool operator !=([CanBeNull] UANamedNodeDescriptor left, [CanBeNull] UANamedNodeDescriptor right)
		{
			// We can use Equals, because it handles nulls by comparing by reference
			return !Equals(left, right);
		}


		#endregion


		/// <summary>
		/// Implicit conversion from <see cref="UANodeDescriptor"/>.
		/// </summary>
		/// <param name="finalNodeDescriptor">Instance to convert from.</param>
		/// <returns>Result of the conversion.</returns>
		[ContractAnnotation("null => null; notnull => notnull")]
		[CanBeNull]
		public static implicit operator UANamedNodeDescriptor([CanBeNull] UANodeDescriptor finalNodeDescriptor)
		{
			// A null reference converts to a null reference, not to the Null instance. Only a
			// non-null descriptor produces an object.
			if (finalNodeDescriptor != null)
				return FromUANodeDescriptor(finalNodeDescriptor);

			return null;
		}


		/// <summary>
		/// Creates a new instance of the <see cref="UANamedNodeDescriptor"/> class based on an instance of the
		/// <see cref="UANodeDescriptor"/> class. The presumed intention is to convert from the base node descriptor class.
		/// </summary>
		/// <param name="finalNodeDescriptor">The instance to convert from. Must not be <c>null</c>.</param>
		/// <returns>
		/// A new instance of the <see cref="UANamedNodeDescriptor"/> class with the given final node descriptor.
		/// </returns>
		[NotNull]
		public static UANamedNodeDescriptor FromUANodeDescriptor([NotNull] UANodeDescriptor finalNodeDescriptor)
		{
			return new UANamedNodeDescriptor(BaseLib.Diagnostics.Always.PassThroughNonNull(finalNodeDescriptor,
				nameof(finalNodeDescriptor)));
		}


		#region Public properties

		/// <summary>
		/// Node descriptor that corresponds to the final node,
		/// i.e. logically the same node as given by a combination of <see cref="NamedNodePath"/> and <see cref="NodeName"/>.
		/// </summary>
		[Description("Node descriptor that corresponds to the final node, i.e. logically the same node as given by a combination of NamedNodePath and NodeName.")]
		[DisplayName("Final Node Descriptor")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException)),
		 Testing.PropertyBehavior(true)]
		[NotNull]
		public UANodeDescriptor FinalNodeDescriptor
		{
			get => _finalNodeDescriptor;
			set => _finalNodeDescriptor = BaseLib.Diagnostics.Always.PassThroughNonNull(value, nameof(value));
		}


		/// <summary>
		/// Determines whether this named node descriptor has a non-null final node descriptor.
		/// </summary>
		/// <value><c>true</c> if this node has a non-null final node descriptor, <c>false</c> otherwise.</value>
		[DefaultValue(false)]
		[Description("Determines whether this named node descriptor has a non-null final node descriptor.")]
		[DisplayName("Has Final Node Descriptor")]
		public bool HasFinalNodeDescriptor
		{
			get => !_finalNodeDescriptor.IsNull;
		}


		/// <summary>
		/// Determines whether this named node descriptor has non-null named node path, and a non-empty node name.
		/// </summary>
		/// <value>
		/// <c>true</c> if this named node descriptor has a non-null named node path and a non-empty node name,
		/// <c>false</c> otherwise.
		/// </value>
		[DefaultValue(false)]
		[Description("Determines whether this named node descriptor has non-null named node path, and a non-empty node name.")]
		[DisplayName("Has Node Path And Name")]
		public bool HasNodePathAndName
		{
			// An empty name counts as no name. A non-null path with an empty name still gives
			// false.
			get => (!(NamedNodePath.IsNull) && !String.IsNullOrEmpty(_nodeName)) ? true : false;
		}


		/// <summary>
		/// Determines whether this is a null named node descriptor, i.e. having no node path and name, and also no final node descriptor.
		/// </summary>
		/// <value><c>true</c> if this is a null named node descriptor, <c>false</c> otherwise.</value>
		[DefaultValue(true)]
		[Description("Determines whether this is a null named node descriptor, i.e. having no node path and name, and also no final node descriptor.")]
		[DisplayName("Is Null")]
		public bool IsNull
		{
			// The descriptor is null only when both ways of naming the node are missing. Either a
			// final descriptor, or a path together with a non-empty name, is enough to make it
			// non-null.
			get => !(HasNodePathAndName) && !(HasFinalNodeDescriptor);
		}


		/// <summary>
		/// The named node path, after which the node given by <see cref="NodeName"/> logically follows.
		/// </summary>
		[Description("The named node path, after which the node given by NodeName logically follows.")]
		[DisplayName("Named Node Path")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException)),
		 Testing.PropertyBehavior(true)]
		[NotNull]
		public UANamedNodePath NamedNodePath
		{
			get => _namedNodePath;
			set => _namedNodePath = BaseLib.Diagnostics.Always.PassThroughNonNull(value, nameof(value));
		}


		/// <summary>
		/// The name of the node. The node follows after the <see cref="NamedNodePath"/>.
		/// </summary>
		[DefaultValue("")]
		[Description("The name of the final node. The final node logically follows after the NamedNodePath.")]
		[DisplayName("Node Name")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException)),
		 Testing.PropertyBehavior(true)]
		[NotNull]
		public String NodeName
		{
			get => _nodeName;
			set => _nodeName = BaseLib.Diagnostics.Always.PassThroughNonNull(value, nameof(value));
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

			// Requires the exact same runtime type, so an instance of a derived class never equals
			// an instance of this class, even with identical field values.
			if (obj.GetType() != GetType())
				return false;

			return Equals((UANamedNodeDescriptor) obj);
		}


		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// The node name is not mixed into the hash. Equals also compares the name, so
				// equal objects still share a hash code. Objects that differ only by name collide.
				var hashCode = base.GetHashCode();
				// 397 is an odd multiplier applied before each XOR, so the result depends on the
				// order of the fields. Unchecked lets the product wrap around instead of throwing.
				hashCode = (hashCode * 397) ^ _finalNodeDescriptor.GetHashCode();
				hashCode = (hashCode * 397) ^ _namedNodePath.GetHashCode();
				return hashCode;
			}
		}


		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override String ToString()
		{
			// When a final descriptor is present, only that descriptor is shown and the path and
			// name are left out of the text.
			if (!(HasFinalNodeDescriptor))
				return $"Node '{NodeName}' on: {NamedNodePath}";
			else
				return FinalNodeDescriptor.ToString();
		}


		/// <summary>
		/// Creates a new instance of the <see cref="UANamedNodeDescriptor"/> class that is a deep clone of the current instance.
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
			// Base data is written first. The deserialization constructor reads it through the
			// base constructor before reading the fields below.
			BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

			// Call our base
			base.GetObjectData(info, context);

			// This is all we need to do.
			info.AddValue("FinalNodeDescriptor", FinalNodeDescriptor);
			// Key names must stay in step with the deserialization constructor.
			info.AddValue("NamedNodePath", NamedNodePath);
			info.AddValue("NodeName", NodeName);
		}

		#endregion

		#region Protected and Private methods

		/// <summary>
		/// Determines whether the current instance and the specified instance of the same type are equal.
		/// </summary>
		/// <param name="other">The <see cref="Object"/> to compare with the current <see cref="Object"/>. Must not be <c>null</c>.</param>
		/// <returns></returns>
		protected bool Equals([NotNull] UANamedNodeDescriptor other)
		{
			BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));

			// The name is compared with the string == operator, which is ordinal and
			// case-sensitive. Names differing only by case make the descriptors unequal.
			return base.Equals(other) && _finalNodeDescriptor.Equals(other._finalNodeDescriptor) &&
				   _namedNodePath.Equals(other._namedNodePath) && _nodeName == other._nodeName;
		}


		/// <summary>
		/// Creates a deep clone of this instance.
		/// </summary>
		[NotNull]
		private UANamedNodeDescriptor DeepClone()
		{
			return new UANamedNodeDescriptor(this);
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
		/// Resets the value of the <c>FinalNodeDescriptor</c> property to the default value.
		/// </summary>
		private void ResetFinalNodeDescriptor()
		{
			// The ComponentModel convention finds ResetXxx and ShouldSerializeXxx by name through
			// reflection, so these stay private yet are used by the property grid and designer
			// serialization. Renaming the property requires renaming them too.
			FinalNodeDescriptor = UANodeDescriptor.Null;
		}


		/// <summary>
		/// Determines whether the <c>FinalNodeDescriptor</c> property should be serialized.
		/// </summary>
		private bool ShouldSerializeFinalNodeDescriptor()
		{
			// Only a non-null final descriptor is treated as differing from the default.
			return !FinalNodeDescriptor.IsNull;
		}


		/// <summary>
		/// Resets the value of the <c>NamedNodePath</c> property to the default value.
		/// </summary>
		private void ResetNamedNodePath()
		{
			// Resets to a fresh null path instance, which is the default shown by the property
			// grid.
			NamedNodePath = UANamedNodePath.Null;
		}


		/// <summary>
		/// Determines whether the <c>NamedNodePath</c> property should be serialized.
		/// </summary>
		private bool ShouldSerializeNamedNodePath()
		{
			// A path counts as set only when its base descriptor is non-null, matching
			// UANamedNodePath.IsNull.
			return !NamedNodePath.IsNull;
		}

		#endregion
	}

	#endregion
}
