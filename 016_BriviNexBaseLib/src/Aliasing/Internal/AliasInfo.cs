using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.Aliasing.Internal
{
	/// <summary>
	/// Contains information about an alias.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Guid("2EF2E901-CF34-4A51-88C7-65FB117EAFC1")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AliasInfo))]
	[Description(@"Contains information about an alias.")]
	[DisplayName(@"Alias Info")]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public class AliasInfo : AliasMetadata, _AliasInfo
	{
		// Constructors
		/// <summary>
		/// Copy constructor (a.k.a. clone constructor).
		/// </summary>
		/// <param name="aliasInfo">An existing alias info instance to be cloned.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasInfo([NotNull] AliasInfo aliasInfo)
			: this(
				Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)).Name,
				Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)).AliasNamespace,
				Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)).AliasType,
				Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)))
		{
		}

		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="name">The alias name.</param>
		/// <param name="aliasNamespace">The namespace of the alias.</param>
		/// <param name="aliasType">The type of the alias.</param>
		/// <param name="aliasMetadata">The metadata of the alias.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasInfo([NotNull] string name, [NotNull] string aliasNamespace,
			[NotNull] Type aliasType, [NotNull] AliasMetadata aliasMetadata)
			: base(Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)))
		{
			// The metadata was already checked in the base call, so a null name, namespace or type
			// is rejected after the base part is built.
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
			Always.RequiresNotNull(aliasType, nameof(aliasType));

			this.Name = name;
			this.AliasNamespace = aliasNamespace;
			this.AliasType = aliasType;
		}

		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="name">The alias name.</param>
		/// <param name="aliasNamespace">The namespace of the alias.</param>
		/// <param name="aliasType">The type of the alias.</param>
		/// <param name="displayName">The display name.</param>
		/// <param name="category">The category.</param>
		/// <param name="description">The description.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasInfo([NotNull] string name, [NotNull] string aliasNamespace,
			[NotNull] Type aliasType, [NotNull] string displayName, [NotNull] string category, [NotNull] string description)
			: base(Always.PassThroughNonNull(displayName, nameof(displayName)),
				Always.PassThroughNonNull(category, nameof(category)),
				Always.PassThroughNonNull(description, nameof(description)))
		{
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
			Always.RequiresNotNull(aliasType, nameof(aliasType));

			this.Name = name;
			this.AliasNamespace = aliasNamespace;
			this.AliasType = aliasType;
		}

		/// <summary>
		/// Protected constructor for serialization.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected AliasInfo([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// The keys must match those written by GetObjectData, and the base restores the
			// metadata first.
			this.Name = info.GetStringNotNull("Name");
			this.AliasNamespace = info.GetStringNotNull("AliasNamespace");
			this.AliasType = info.GetObjectNotNull<Type>("AliasType");
		}

		// Public static operators
		/// <summary>
		/// Implements the equality operator.
		/// </summary>
		/// <param name="left">The left side of the equality operator.</param>
		/// <param name="right">The right side of the equality operator.</param>
		/// <returns>
		///  <c>true</c> if left and right are considered to be equal; <c>false</c> otherwise.
		/// </returns>
		[Public]
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] AliasInfo left, [CanBeNull] AliasInfo right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Tests for unequality of two objects.
		/// </summary>
		/// <param name="left">Object to the left of the &lt;&gt; sign.</param>
		/// <param name="right">Object to the right of the &lt;&gt; sign.</param>
		/// <returns>True if the objects are not equal; false otherwise.</returns>
		[Public]
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] AliasInfo left, [CanBeNull] AliasInfo right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Gets the fully qualified name of the alias, including its namespace.
		/// </summary>
		[Public]
		[DefaultValue("")]
		[Description(@"Gets the fully qualified name of the alias, including its namespace.")]
		[DisplayName(@"Full Name")]
		[ThrowsNothing]
		public string FullName
		{
			get
			{
				// A null or empty namespace gives just the name; for example namespace "A" and
				// name "B" give "A.B".
				if (!string.IsNullOrEmpty(this.AliasNamespace))
					return this.AliasNamespace + @"." + this.Name;
				return this.Name;
			}
		}

		/// <summary>
		/// Gets the namespace of the alias.
		/// </summary>
		[Public]
		[DefaultValue("")]
		[Description(@"Gets the namespace of the alias.")]
		[DisplayName(@"Alias Namespace")]
		[ThrowsNothing]
		public string AliasNamespace { get; }

		/// <summary>
		/// Gets the name of the alias.
		/// </summary>
		[Public]
		[DefaultValue("")]
		[Description(@"Gets the name of the alias.")]
		[DisplayName(@"Name")]
		[ThrowsNothing]
		public string Name { get; }

		// ReSharper disable once UnusedMemberHierarchy.Global
		/// <summary>
		/// Determines whether the <see cref="AliasType" /> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the property value has been changed from its default; otherwise, <c>false</c>.</returns>
		[ThrowsNothing]
		private bool ShouldSerializeAliasType()
		{
			return this.AliasType != typeof(object);
		}

		/// <summary>
		/// Gets the type of the alias.
		/// </summary>
		[Public]
		[Description(@"Gets the type of the alias.")]
		[DisplayName(@"Alias Type")]
		[ThrowsNothing]
		public Type AliasType { get; }

		// Public instance methods
		/// <summary>
		/// <para>Returns a 32-bit integer that is used to uniquely identify an instance of the <see cref="AliasInfo" /> class.</para>
		/// </summary>
		/// <returns>
		/// <para>32-bit hash code.</para>
		/// </returns>
		/// <remarks>
		/// <para>Two different hash codes <u>always</u> imply that instances of <see cref="AliasInfo" /> (normally referred
		/// to simply as "objects") being tested are different, but equal hash codes <u>do not</u> imply that
		/// the objects are equal.</para>
		/// </remarks>
		/// <seealso cref="Equals(object)" />
		[Public]
		public override int GetHashCode()
		{
			unchecked
			{
				// Namespace and type are left out of the hash while Equals compares them, so equal
				// objects still share a hash and different ones may collide.
				return (base.GetHashCode() * 397) ^ this.Name.GetHashCode();
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="object" /> is considered to be equal to the current <see cref="AliasInfo" />.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		///  <c>true</c> if the specified <see cref="object" /> is considered to be equal to the current <see cref="AliasInfo" />; <c>false</c> otherwise.
		/// </returns>
		/// <seealso cref="GetHashCode()" />
		[Public]
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// A subclass instance never equals a plain AliasInfo, which keeps the comparison
			// symmetric.
			if (obj.GetType() != this.GetType())
				return false;
			return this.Equals((AliasInfo) obj);
		}

		/// <summary>
		/// Determines whether the specified <see cref="AliasInfo" /> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="AliasInfo" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="AliasInfo" /> is equal to this instance; otherwise,
		///   <c>false</c>.
		/// </returns>
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] AliasInfo other)
		{
			Always.RequiresNotNull(other, nameof(other));

			return
				base.Equals(other)
				&&
				this.AliasNamespace == other.AliasNamespace
				&&
				this.AliasType == other.AliasType
				&&
				this.Name == other.Name;
		}

		// Public instance methods - ICloneable interface implementation
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		[Public]
		public override object Clone()
		{
			return this.DeepClone();
		}

		// Public instance methods - ISerializable interface implementation
		/// <summary>
		/// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
		/// <remarks>
		/// <para>This method is not meant to be called explicitly. It is a part
		/// of the <see cref="ISerializable" /> interface implementation and is meant for internal use.</para>
		/// </remarks>
		[Public]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		public override void GetObjectData(
			SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));

			// The base writes the metadata first, and the serialization constructor reads the same
			// keys back.
			base.GetObjectData(info, context);
			info.AddValue("AliasNamespace", this.AliasNamespace);
			info.AddValue("AliasType", this.AliasType);
			info.AddValue("Name", this.Name);
		}

		// Private instance methods - explicit COM interface implementation
		#region // _AliasInfo

		/// <summary>
		/// Gets the type of this instance as an underlying system type.
		/// </summary>
		Type _AliasInfo.GetType()
		{
			return this.GetType();
		}

		/// <summary>
		/// Gets human-readable string representing various aspects of its type, for diagnostic and
		/// other purposes.
		/// </summary>
		/// <value>The display string.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _AliasInfo.DisplayString => this.ToString();

		#endregion

		// Private instance methods - deep copy methods
		/// <summary>
		/// Performs deep copy of this object.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		[NotNull]
		[ThrowsNothing]
		private AliasInfo DeepClone()
		{
			var newObject = new AliasInfo(this);
			return newObject;
		}
	}
}
