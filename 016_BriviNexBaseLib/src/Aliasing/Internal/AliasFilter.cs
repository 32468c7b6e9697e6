using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Aliasing.Internal
{
	/// <summary>
	/// Specifies conditions for selecting aliases.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Guid("AEF05AE4-1E01-4EE4-A05F-7590C980DBEC")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AliasFilter))]
	[Description(@"Specifies conditions for selecting aliases.")]
	[DisplayName(@"Alias Filter")]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public sealed class AliasFilter : Info, _AliasFilter
	{
		// Constructors
		/// <summary>
		/// Initializes object instance to a default (empty) value.
		/// </summary>
		[Public]
		[ThrowsNothing]
		public AliasFilter()
		{
		}

		/// <summary>
		/// Copy constructor (a.k.a. clone constructor).
		/// </summary>
		/// <param name="aliasFilter">An existing alias filter instance to be cloned.</param>
		[Public]
		[Throws(typeof(ArgumentNullException))]
		public AliasFilter([NotNull] AliasFilter aliasFilter)
		{
			// Fails before any field is read, so a null source never yields a filter with half its
			// fields copied.
			Always.RequiresNotNull(aliasFilter, nameof(aliasFilter));

			this._aliasNamespace = aliasFilter.AliasNamespace;
			this._aliasType = aliasFilter.AliasType;
			// A new collection is built so that changing the categories of the clone leaves the
			// source untouched; the other fields are immutable strings, a Type and a bool.
			this._categories = new StringCollection(aliasFilter.Categories);
			this.IncludeSubtypes = aliasFilter.IncludeSubtypes;
			this._namePattern = aliasFilter.NamePattern;
		}

		/// <summary>
		/// Constructor for serialization.
		/// </summary>
		[Private]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		private AliasFilter([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// Every key written by GetObjectData must be read back here under the same name, or
			// deserialization fails.
			this._aliasNamespace = info.GetStringNotNull("AliasNamespace");
			this._aliasType = info.GetObjectNotNull<Type>("AliasType");
			this._categories = info.GetObjectNotNull<StringCollection>("Categories");
			this.IncludeSubtypes = info.GetBoolean("IncludeSubtypes");
			this._namePattern = info.GetStringNotNull("NamePattern");
		}

		// Public static properties
		/// <summary>
		/// Gets an alias filter instance that does not filter anything (that is, anything is permitted
		/// by the filter).
		/// </summary>
		[Public]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public static readonly AliasFilter Empty = new AliasFilter();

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
		public static bool operator ==([CanBeNull] AliasFilter left, [CanBeNull] AliasFilter right)
		{
			// Equals(object, object) handles null on either side before any member Equals is
			// called, so comparing two nulls is true and null with a filter is false.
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
		public static bool operator !=([CanBeNull] AliasFilter left, [CanBeNull] AliasFilter right)
		{
			return !Equals(left, right);
		}

		// Public instance properties
		/// <summary>
		/// Gets or sets the alias namespace.
		/// </summary>
		/// <value>
		/// The alias namespace. <see cref="String.Empty" /> means that any alias namespace
		/// will be satisfied.
		/// </value>
		[Public]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[DefaultValue("")]
		[Description(@"When not empty, specifies the namespace of aliases permitted by the filter.")]
		[DisplayName(@"Alias Namespace")]
		[NotNull]
		[PropertyBehavior(true)]
		public string AliasNamespace
		{
			[ThrowsNothing]
			get => this._aliasNamespace;
			[Throws(typeof(ArgumentNullException))]
			set => this._aliasNamespace = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Gets or sets the type of the alias.
		/// </summary>
		[Public]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Description(@"The type of the aliases permitted by the filter.")]
		[DisplayName(@"Alias Type")]
		[PropertyBehavior(true)]
		public Type AliasType
		{
			[ThrowsNothing]
			get => this._aliasType;
			[Throws(typeof(ArgumentNullException))]
			set => this._aliasType = Always.PassThroughNonNull(value, nameof(value));
		}

		// ReSharper disable once UnusedMemberHierarchy.Global
		/// <summary>
		/// Resets the <see cref="AliasType" /> property to its default value.
		/// </summary>
		[ThrowsNothing]
		private void ResetAliasType()
		{
			this.AliasType = typeof(object);
		}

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
		/// Gets the alias categories.
		/// </summary>
		/// <value>
		/// The alias categories. An empty collection means that any category
		/// will be satisfied.
		/// </value>
		[Public]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ElementsNotNull]
		[Description(@"When not empty, specifies the names of alias categories permitted by the filter.")]
		[DisplayName(@"Categories")]
		[PropertyBehavior(true)]
		public StringCollection Categories
		{
			[ThrowsNothing]
			get => this._categories;
		}

		// ReSharper disable once UnusedMemberHierarchy.Global
		/// <summary>
		/// Resets the <see cref="Categories" /> property to its default value.
		/// </summary>
		[ThrowsNothing]
		private void ResetCategories()
		{
			this.Categories.Clear();
		}

		// ReSharper disable once UnusedMemberHierarchy.Global
		/// <summary>
		/// Determines whether the <see cref="Categories" /> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the property value has been changed from its default; otherwise, <c>false</c>.</returns>
		[ThrowsNothing]
		private bool ShouldSerializeCategories()
		{
			return this.Categories.Count != 0;
		}

		/// <summary>
		/// Gets or sets a value indicating whether subtypes of the alias type will pass the filter.
		/// </summary>
		[Public]
		[DefaultValue(true)]
		[Description(@"Determines whether subtypes of the specified alias type will also be permitted by the filter.")]
		[DisplayName(@"Include Subtypes")]
		[PropertyBehavior(true)]
		[ThrowsNothing]
		public bool IncludeSubtypes { get; set; } = true;

		/// <summary>
		/// Gets or sets the alias name pattern.
		/// </summary>
		/// <value>
		/// The alias name pattern.
		/// <see cref="String.Empty" /> will pass any alias name.
		/// </value>
		[Public]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[DefaultValue("")]
		[Description(@"When not empty, specified the pattern of alias names permitted by the filter.")]
		[DisplayName(@"Name Pattern")]
		[NotNull]
		[PropertyBehavior(true)]
		public string NamePattern
		{
			[ThrowsNothing]
			get => this._namePattern;
			[Throws(typeof(ArgumentNullException))]
			set => this._namePattern = Always.PassThroughNonNull(value, nameof(value));
		}

		// Public instance methods
		/// <summary>
		/// <para>Returns a 32-bit integer that is used to uniquely identify an instance of the <see cref="AliasFilter" /> class.</para>
		/// </summary>
		/// <returns>
		/// <para>32-bit hash code.</para>
		/// </returns>
		/// <remarks>
		/// <para>Two different hash codes <u>always</u> imply that instances of <see cref="AliasFilter" /> (normally referred
		/// to simply as "objects") being tested are different, but equal hash codes <u>do not</u> imply that
		/// the objects are equal.</para>
		/// </remarks>
		/// <seealso cref="Equals(object)" />
		[Public]
		public override int GetHashCode()
		{
			unchecked
			{
				// Only the base, name pattern and alias type feed the hash; the namespace,
				// categories and IncludeSubtypes are left out, which keeps equal filters on equal
				// hashes while different filters may collide.
				var hashCode = base.GetHashCode();
				// Wraps silently in the unchecked block; for example a base hash of 10 gives 10 *
				// 397 = 3970, which is then XORed with the pattern hash.
				hashCode = (hashCode * 397) ^ this._namePattern.GetHashCode();
				return (hashCode * 397) ^ this._aliasType.GetHashCode();
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="object" /> is considered to be equal to the current <see cref="AliasFilter" />.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		///  <c>true</c> if the specified <see cref="object" /> is considered to be equal to the current <see cref="AliasFilter" />; <c>false</c> otherwise.
		/// </returns>
		/// <seealso cref="GetHashCode()" />
		[Public]
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The exact runtime types must match, so a derived type never compares equal to a
			// plain filter even when the fields agree.
			if (obj.GetType() != this.GetType())
				return false;
			return this.Equals((AliasFilter) obj);
		}

		/// <summary>
		/// Determines whether the alias info satisfies this alias filter.
		/// </summary>
		/// <param name="aliasInfo">Alias info to be tested.</param>
		/// <returns>
		///  <c>true</c> if alias info satisfies the filter, <c>false</c> otherwise.
		/// </returns>
		[Description(@"Determines whether the given alias info satisfies this alias filter.")]
		[Throws(typeof(ArgumentNullException))]
		public bool Satisfies([NotNull] AliasInfo aliasInfo)
		{
			Always.RequiresNotNull(aliasInfo, nameof(aliasInfo));

			// AliasNamespace
			if ((this.AliasNamespace != "") && (aliasInfo.AliasNamespace != this.AliasNamespace))
				return false;

			// NamePattern
			if ((this.NamePattern != "") && (!aliasInfo.Name.MatchPattern(this.NamePattern)))
				return false;

			// Categories
			if ((this.Categories.Count != 0) && (!this.Categories.Contains(aliasInfo.Category)))
				return false;

			// AliasType
			if (this.IncludeSubtypes)
			{
				// With subtypes included, an alias whose type derives from or implements the
				// filter type passes; for example a filter type of object admits every type.
				if (!this.AliasType.IsAssignableFrom(aliasInfo.AliasType))
					return false;
			}
			else
			{
				// Without subtypes the type must be identical, so a derived type fails even when
				// it would be assignable.
				if (aliasInfo.AliasType != this.AliasType)
					return false;
			}
			return true;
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

			// The base data is written first and under the same keys that the serialization
			// constructor reads back.
			base.GetObjectData(info, context);
			info.AddValue("AliasNamespace", this._aliasNamespace);
			info.AddValue("AliasType", this._aliasType);
			info.AddValue("Categories", this._categories);
			info.AddValue("IncludeSubtypes", this.IncludeSubtypes);
			info.AddValue("NamePattern", this._namePattern);
		}

		// Private instance methods
		/// <summary>
		/// Determines whether the specified <see cref="AliasFilter" /> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="AliasFilter" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="AliasFilter" /> is equal to this instance; otherwise,
		///   <c>false</c>.
		/// </returns>
		[Private]
		[ThrowsNothing]
		private bool Equals([NotNull] AliasFilter other)
		{
			// The categories are compared by order, so two filters holding the same categories in
			// a different order are not equal.
			return
				base.Equals(other)
				&&
				this._aliasNamespace == other._aliasNamespace
				&&
				this._aliasType == other._aliasType
				&&
				this._categories.SequenceEqual(other._categories)
				&&
				this._namePattern == other._namePattern
				&&
				this.IncludeSubtypes == other.IncludeSubtypes;
		}

		/// <summary>
		/// Checks the invariant of this object.
		/// </summary>
		[Invariant]
		[UsedImplicitly]
		[ThrowsNothing]
		private void ObjectInvariant()
		{
			// Nothing
		}

		// Private instance methods - deep copy methods
		/// <summary>
		/// Performs deep copy of this object.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		[NotNull]
		[ThrowsNothing]
		private AliasFilter DeepClone()
		{
			var newObject = new AliasFilter(this);
			return newObject;
		}

		// Private instance methods - explicit COM interface implementation
		#region // _AliasFilter

		/// <summary>
		/// Gets the type of this instance as an underlying system type.
		/// </summary>
		Type _AliasFilter.GetType()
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
		string _AliasFilter.DisplayString => this.ToString();

		/// <summary>
		/// Gets or sets the alias namespace.
		/// </summary>
		/// <value>
		/// The alias namespace. An empty string means that any namespace
		/// will be satisfied.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _AliasFilter.AliasNamespace
		{
			get => this.AliasNamespace;
			// A null from COM is turned into an empty string, which turns the filter off for that
			// field, so the property setter never throws ArgumentNullException on this path.
			set => this.AliasNamespace = value ?? "";
		}

		/// <summary>
		/// Gets or sets the name pattern.
		/// </summary>
		/// <value>
		/// The name pattern. An empty string will pass any name.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _AliasFilter.NamePattern
		{
			get => this.NamePattern;
			// As with the namespace, a null from COM means that any name passes.
			set => this.NamePattern = value ?? "";
		}

		/// <summary>
		/// Determines whether the passed information satisfies the filter.
		/// </summary>
		/// <param name="aliasInfo">Alias info to be tested.</param>
		/// <returns>
		///  <c>true</c> if the alias info satisfies the filter, <c>false</c> otherwise.
		/// </returns>
		[Throws(typeof(ArgumentNullException))]
		bool _AliasFilter.Satisfies(object aliasInfo)
		{
			// A null is rejected first; an object that is not an AliasInfo fails the cast with
			// InvalidCastException.
			return this.Satisfies((AliasInfo)Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)));
		}
		#endregion

		// Private instance fields
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ElementsNotNull]
		[NotNull]
		private StringCollection _categories = new StringCollection();

		/// <summary>
		/// An empty default turns name matching off.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _namePattern = "";

		/// <summary>
		/// An empty default turns namespace matching off.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _aliasNamespace = "";

		/// <summary>
		/// object as the default together with IncludeSubtypes set to true lets every alias type
		/// pass.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private Type _aliasType = typeof(object);
	}
}
