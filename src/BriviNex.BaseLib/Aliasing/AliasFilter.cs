using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Aliasing
{
	/// <summary>
	/// Specifies conditions for selecting aliases.
	/// </summary>
	[Serializable]
	[Description("Specifies conditions for selecting aliases.")]
	[DisplayName("Alias Filter")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(ComTypes._AliasFilter))]
	[ComVisible(true)]
	[Guid("AEF05AE4-1E01-4EE4-A05F-7590C980DBEC")]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public sealed class AliasFilter : Info, ComTypes._AliasFilter
	{
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AliasFilter"/> class.
		/// </summary>
		[ThrowsNothing]
		public AliasFilter()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AliasFilter"/> class from another alias filter.
		/// </summary>
		/// <param name="aliasFilter">Alias filter to initialize the object from.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasFilter([NotNull] AliasFilter aliasFilter)
		{
			// Contract
			Always.RequiresNotNull(aliasFilter, nameof(aliasFilter));

			// Function
			_aliasNamespace = aliasFilter.AliasNamespace;
			// The type is copied by reference, which is fine because Type instances are shared
			// runtime objects.
			_aliasType = aliasFilter.AliasType;
			// A new collection is built so that the copy and the source never share one Categories
			// list; editing one must not change the other.
			_categories = new StringCollection(aliasFilter.Categories);
			// IncludeSubtypes goes through the auto-property because it has no backing field of
			// its own.
			IncludeSubtypes = aliasFilter.IncludeSubtypes;
			_namePattern = aliasFilter.NamePattern;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info"> <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context"> The destination for this serialization.</param>
		[Throws(typeof(SerializationException))]
		private AliasFilter([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// Function
			_aliasNamespace = info.GetStringNotNull("AliasNamespace");
			// The keys read here must match the keys written in GetObjectData exactly; a renamed
			// key makes old serialized data fail to load.
			_aliasType = info.GetObjectNotNull<Type>("AliasType");
			// The collection comes from the serialized stream, so this instance owns its own list
			// after deserialization.
			_categories = info.GetObjectNotNull<StringCollection>("Categories");
			IncludeSubtypes = info.GetBoolean("IncludeSubtypes");
			_namePattern = info.GetStringNotNull("NamePattern");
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
		public static bool operator ==([CanBeNull] AliasFilter left, [CanBeNull] AliasFilter right)
		{
			// This goes to object.Equals, which handles null on either side before calling the
			// virtual Equals override.
			return Equals(left, right);
		}

		/// <summary>
		/// Tells whether two objects are not equal.
		/// </summary>
		/// <param name="left">The first object.</param>
		/// <param name="right">The second object.</param>
		/// <returns>True if objects are not equal, otherwise false.</returns>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] AliasFilter left, [CanBeNull] AliasFilter right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// When not empty, specifies the namespace of aliases permitted by the filter.
		/// </summary>
		[Description("When not empty, specifies the namespace of aliases permitted by the filter.")]
		[DisplayName("Alias Namespace")]
		[DefaultValue("")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public string AliasNamespace
		{
			[ThrowsNothing]
			get { return _aliasNamespace; }
			[Throws(typeof(ArgumentNullException))]
			set { _aliasNamespace = Always.PassThroughNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// The type of the aliases permitted by the filter.
		/// </summary>
		[Description("The type of the aliases permitted by the filter.")]
		[DisplayName("Alias Type")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public Type AliasType
		{
			[ThrowsNothing]
			get { return _aliasType; }
			[Throws(typeof(ArgumentNullException))]
			set { _aliasType = Always.PassThroughNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// When not empty, specifies the names of alias categories permitted by the filter.
		/// </summary>
		[Description("When not empty, specifies the names of alias categories permitted by the filter.")]
		[DisplayName("Categories")]
		[ItemNotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public StringCollection Categories
		{
			[ThrowsNothing]
			get { return _categories!; }
		}

		/// <summary>
		/// When not empty, specified the pattern of alias names permitted by the filter.
		/// </summary>
		[Description("When not empty, specified the pattern of alias names permitted by the filter.")]
		[DisplayName("Name Pattern")]
		[DefaultValue("")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public string NamePattern
		{
			[ThrowsNothing]
			get { return _namePattern; }
			[Throws(typeof(ArgumentNullException))]
			set { _namePattern = Always.PassThroughNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// Determines whether subtypes of the specified alias type will also be permitted by the filter.
		/// </summary>
		[Description("Determines whether subtypes of the specified alias type will also be permitted by the filter.")]
		[DisplayName("Include Subtypes")]
		[DefaultValue(true)]
		[PropertyBehavior(true)]
		[ThrowsNothing]
		public bool IncludeSubtypes { get; set; } = true;
		#endregion

		#region Public Fields

		/// <summary>
		/// Represents empty (default) alias filter.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static readonly AliasFilter Empty = new AliasFilter();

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
			// The checks run from cheapest to most expensive, and the exact type check keeps
			// equality symmetric even if a base type is compared.
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;
			// The cast cannot fail here because the type check above has already passed.
			return Equals((AliasFilter) obj);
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
			return ((base.GetHashCode() * 397) ^ _namePattern.GetHashCode()) * 397 ^ _aliasType.GetHashCode();
			// ReSharper restore NonReadonlyMemberInGetHashCode
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Determines whether the given alias info satisfies this alias filter.
		/// </summary>
		/// <param name="aliasInfo">Alias info to be checked.</param>
		/// <returns>True if the alias info satisfies the alias filter, otherwise false.</returns>
		[Description("Determines whether the given alias info satisfies this alias filter.")]
		[Throws(typeof(ArgumentNullException))]
		public bool Satisfies([NotNull] AliasInfo aliasInfo)
		{
			// Contract
			Always.RequiresNotNull(aliasInfo, nameof(aliasInfo));

			// Function
			if (!string.IsNullOrEmpty(AliasNamespace) && (aliasInfo.AliasNamespace != AliasNamespace))
				return false;
			// An empty pattern matches every name. A non-empty pattern is checked with
			// MatchPattern against the name alone, never against FullName.
			if (!string.IsNullOrEmpty(NamePattern) && !aliasInfo.Name.MatchPattern(NamePattern))
				return false;
			// An empty Categories list allows every category. When the list is not empty, the
			// alias category must be in it exactly.
			if (Categories.Count != 0 && !Categories.Contains(aliasInfo.Category))
				return false;
			// AliasType defaults to object, so with IncludeSubtypes true a default filter accepts
			// any alias type.
			if (IncludeSubtypes)
			{
				if (!AliasType.IsAssignableFrom(aliasInfo.AliasType))
					return false;
			}
			else
			{
				// With IncludeSubtypes false the types must be identical. A derived type or an
				// interface implementation is rejected.
				if (aliasInfo.AliasType != AliasType)
					return false;
			}

			// All conditions are combined with AND; an empty filter such as Empty accepts every
			// alias.
			return true;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public override object Clone()
		{
			// The clone goes through the copy constructor, so the clone gets its own Categories
			// collection.
			return DeepClone();
		}

		#endregion  // ICloneable Members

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
			// These keys must stay in step with the serialization constructor, which treats every
			// one of them as required.
			info.AddValue("AliasNamespace", _aliasNamespace);
			info.AddValue("AliasType", _aliasType);
			info.AddValue("Categories", _categories);
			info.AddValue("IncludeSubtypes", IncludeSubtypes);
			info.AddValue("NamePattern", _namePattern);
		}

		#endregion  // ISerializable Members

		#region ComTypes._AliasFilter Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string ComTypes._AliasFilter.DisplayString
		{
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string ComTypes._AliasFilter.AliasNamespace
		{
			get {return AliasNamespace;}
			// A COM caller may pass null; it is turned into the empty string so that the setter's
			// non-null rule is kept instead of throwing.
			set {AliasNamespace = value ?? "";}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string ComTypes._AliasFilter.NamePattern
		{
			get { return NamePattern; }
			// Null from COM is turned into the empty string, which disables name matching just as
			// the default does.
			set { NamePattern = value ?? ""; }
		}

		/// <summary>
		/// This is an explicit member so COM clients get a GetType method. It returns the runtime
		/// type through object.GetType.
		/// </summary>
		Type ComTypes._AliasFilter.GetType()
		{
			return GetType();
		}

		[Throws(typeof(ArgumentNullException))]
		bool ComTypes._AliasFilter.Satisfies(object aliasInfo)
		{
			// The argument must be an AliasInfo, since the direct cast throws InvalidCastException
			// for any other type. Null is rejected before the cast.
			return Satisfies((AliasInfo) Always.PassThroughNonNull(aliasInfo, nameof(aliasInfo)));
		}
		#endregion  // ComTypes._AliasFilter Members


		#region Private Methods

		[NotNull]
		[ThrowsNothing]
		private AliasFilter DeepClone()
		{
			return new AliasFilter(this);
		}

		[ThrowsNothing]
		private bool Equals([NotNull] AliasFilter other)
		{
			// Categories are compared in order, so two filters with the same categories listed in
			// a different order are not equal.
			return base.Equals(other) &&
				(_aliasNamespace == other._aliasNamespace) &&
				(_aliasType == other._aliasType) &&
				_categories!.SequenceEqual(other._categories) &&
				(_namePattern == other._namePattern) &&
				(IncludeSubtypes == other.IncludeSubtypes);
		}

		[ThrowsNothing]
		[UsedImplicitly]
		// ReSharper disable once UnusedMember.Local
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// This is found by naming convention by designers that use ResetXxx methods; it brings
		/// AliasType back to its default of object.
		/// </summary>
		[ThrowsNothing]
		private void ResetAliasType()
		{
			AliasType = typeof(object);
		}

		/// <summary>
		/// This is paired with ResetAliasType; the value is persisted only when it differs from
		/// typeof(object).
		/// </summary>
		[ThrowsNothing]
		private bool ShouldSerializeAliasType()
		{
			return AliasType != typeof(object);
		}

		[ThrowsNothing]
		private void ResetCategories()
		{
			Categories.Clear();
		}

		/// <summary>
		/// Categories is persisted only when it has entries, which matches the empty default.
		/// </summary>
		[ThrowsNothing]
		private bool ShouldSerializeCategories()
		{
			return Categories.Count != 0;
		}

		#endregion

		#region Private Fields

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _aliasNamespace = "";

		/// <summary>
		/// The default of typeof(object) makes a new filter accept every type while IncludeSubtypes
		/// is true.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Type _aliasType = typeof(object);

		/// <summary>
		/// Categories has no setter, so callers change this list in place; it is never null.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private StringCollection _categories = new();

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _namePattern = "";
		#endregion
	}
}
