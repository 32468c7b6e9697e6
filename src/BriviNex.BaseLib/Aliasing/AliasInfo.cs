using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.Aliasing
{
	/// <summary>
	/// Contains information about an alias.
	/// </summary>
	[Serializable]
	[Description("Contains information about an alias.")]
	[DisplayName("Alias Info")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(ComTypes._AliasInfo))]
	[ComVisible(true)]
	[Guid("2EF2E901-CF34-4A51-88C7-65FB117EAFC1")]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public class AliasInfo : AliasMetadata, ComTypes._AliasInfo
	{
		#region Public Constructors


		/// <summary>
		/// Initializes a new instance of the <see cref="AliasInfo"/> class from another alias info object.
		/// </summary>
		/// <param name="aliasInfo">Source alias metadata.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasInfo([NotNull] AliasInfo aliasInfo)
			: this(Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)).Name, Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)).AliasNamespace,
				Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)).AliasType, Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AliasInfo" /> class.
		/// </summary>
		/// <param name="name">Alias name.</param>
		/// <param name="aliasNamespace">Namespace of the alias.</param>
		/// <param name="aliasType">Alias type.</param>
		/// <param name="aliasMetadata">Alias metadata.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasInfo([NotNull] string name, [NotNull] string aliasNamespace, [NotNull] Type aliasType,
			[NotNull] AliasMetadata aliasMetadata)
			: base(Always.PassThroughNonNull(aliasMetadata, nameof(aliasMetadata)))
		{
			// Contract
			Always.RequiresNotNull(name, nameof(name));
			// The base call has already checked aliasMetadata, so a null metadata throws before
			// these parameter checks run.
			Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
			Always.RequiresNotNull(aliasType, nameof(aliasType));

			// Function
			Name = name;
			// These properties are get-only and are set only by constructors, so an AliasInfo
			// never changes after it is built.
			AliasNamespace = aliasNamespace;
			AliasType = aliasType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AliasInfo" /> class.
		/// </summary>
		/// <param name="name">Alias name.</param>
		/// <param name="aliasNamespace">Alias namespace.</param>
		/// <param name="aliasType">Alias type.</param>
		/// <param name="displayName">Display name.</param>
		/// <param name="category">Category.</param>
		/// <param name="description">Description.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasInfo([NotNull] string name, [NotNull] string aliasNamespace, [NotNull] Type aliasType,
			[NotNull] string displayName, [NotNull] string category, [NotNull] string description)
			: base(Always.PassThroughNonNull(displayName, nameof(displayName)), Always.PassThroughNonNull(category, nameof(category)),
				Always.PassThroughNonNull(description, nameof(description)))
		{
			// Contract
			Always.RequiresNotNull(name, nameof(name));
			Always.RequiresNotNull(aliasNamespace, nameof(aliasNamespace));
			Always.RequiresNotNull(aliasType, nameof(aliasType));

			// Function
			Name = name;
			AliasNamespace = aliasNamespace;
			AliasType = aliasType;
		}

		/// <exclude />
		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info"> <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context"> The destination for this serialization.</param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected AliasInfo([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// Function
			Name = info.GetStringNotNull("Name");
			// The keys must match those written by GetObjectData, and each one is required when
			// reading.
			AliasNamespace = info.GetStringNotNull("AliasNamespace");
			// The Type is read back from the stream, so the type it names must be loadable when
			// the data is read.
			AliasType = info.GetObjectNotNull<Type>("AliasType");
		}

		#endregion

		#region Public Operators

		/// <summary>
		/// Tells whether two objects are equal.
		/// </summary>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		/// <returns>True if objects are equal, otherwise false.</returns>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] AliasInfo left, [CanBeNull] AliasInfo right)
		{
			// Both sides may be null; object.Equals deals with that and then dispatches to the
			// virtual override.
			return Equals(left, right);
		}

		/// <summary>
		/// Tells whether two objects are not equal.
		/// </summary>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		/// <returns>True if objects are not equal, otherwise false.</returns>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] AliasInfo left, [CanBeNull] AliasInfo right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Namespace of the alias.
		/// </summary>
		[Description("Gets the namespace of the alias.")]
		[DisplayName("Alias Namespace")]
		[DefaultValue("")]
		[ThrowsNothing]
		public string AliasNamespace { get; }

		/// <summary>
		/// Type of the alias.
		/// </summary>
		[Description("Gets the type of the alias.")]
		[DisplayName("Alias Type")]
		[ThrowsNothing]
		public Type AliasType { get; }

		/// <summary>
		/// Gets the fully qualified name of the alias, including its namespace.
		/// </summary>
		[Description("Gets the fully qualified name of the alias, including its namespace.")]
		[DisplayName("Full Name")]
		[DefaultValue("")]
		[ThrowsNothing]
		public string FullName
		{
			// With a namespace of "Sys" and a name of "Path" the result is "Sys.Path". With an
			// empty namespace the result is just "Path".
			get
			{
				if (!string.IsNullOrEmpty(AliasNamespace))
					return AliasNamespace + "." + Name;
				return Name;
			}
		}

		/// <summary>
		/// Name of the alias (without the namespace).
		/// </summary>
		[Description("Gets the name of the alias.")]
		[DisplayName("Name")]
		[DefaultValue("")]
		[ThrowsNothing]
		public string Name { get; }

		#endregion

		#region Overridden Object Methods

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <returns>
		/// true if the specified Object is equal to the current Object; otherwise, false.
		/// </returns>
		public override bool Equals(object? obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact type matching keeps a subclass instance from being equal to a plain AliasInfo
			// with the same fields.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((AliasInfo) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current Object.
		/// </returns>
		public override int GetHashCode()
		{
			// ReSharper disable NonReadonlyMemberInGetHashCode
			return (base.GetHashCode() * 397) ^ Name.GetHashCode();
			// ReSharper restore NonReadonlyMemberInGetHashCode
		}

		#endregion  // Overridden Object Methods

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public override object Clone()
		{
			// The copy goes through the AliasInfo copy constructor, so the result is always a
			// plain AliasInfo even when this object is a subclass.
			return DeepClone();
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info"> <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context"> The destination for this serialization.</param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Contract
			Always.RequiresNotNull(info, nameof(info));

			// Function
			base.GetObjectData(info, context);
			// The base class writes its own entries first; the keys added here must not clash with
			// the base class keys.
			info.AddValue("AliasNamespace", AliasNamespace);
			info.AddValue("AliasType", AliasType);
			info.AddValue("Name", Name);
		}

		#endregion

		#region ComTypes._AliasInfo Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string ComTypes._AliasInfo.DisplayString
		{
			get { return ToString(); }
		}

		/// <summary>
		/// This is an explicit member so COM can ask for the runtime type; it forwards to
		/// object.GetType.
		/// </summary>
		Type ComTypes._AliasInfo.GetType()
		{
			return GetType();
		}

		#endregion

		#region Protected Methods

		/// <exclude />
		/// <summary>
		/// Determines whether the specified AliasInfo is equal to the current AliasInfo.
		/// </summary>
		/// <param name="other">AliasInfo to compare with the current AliasInfo.</param>
		/// <returns>
		/// true if the specified Object is equal to the current Object; otherwise, false.
		/// </returns>
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] AliasInfo other)
		{
			// Contract
			Always.RequiresNotNull(other, nameof(other));

			// Function
			return base.Equals(other) &&
				(AliasNamespace == other.AliasNamespace) &&
				(AliasType == other.AliasType) &&
				(Name == other.Name);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The metadata is copied through the AliasMetadata copy constructor, and the name,
		/// namespace and type are taken as they are.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		private AliasInfo DeepClone()
		{
			return new AliasInfo(this);
		}

		/// <summary>
		/// This is found by designer naming convention; typeof(object) is treated as the default
		/// and is not persisted.
		/// </summary>
		[ThrowsNothing]
		private bool ShouldSerializeAliasType()
		{
			return AliasType != typeof(object);
		}

		#endregion
	}
}
