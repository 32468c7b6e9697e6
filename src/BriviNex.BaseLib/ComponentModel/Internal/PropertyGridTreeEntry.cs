using System.Collections;
using System.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// An entry representing a property in the property grid.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("An entry representing a property in the property grid.")]
[DisplayName("Property Grid Tree Entry")]
public class PropertyGridTreeEntry : Info
{
	#region Construction and Destruction

	/// <summary>
	/// Default constructor.
	/// </summary>
	public PropertyGridTreeEntry()
	{
		// PropertyType is declared non-null, so the default instance starts with object rather
		// than null; the other string fields already default to empty strings.
		_propertyType = typeof(object);
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="browsePath">Object browse path.</param>
	/// <param name="propertyDescriptor">Property descriptor.</param>
	/// <param name="isReadOnly">Property is read-only.</param>
	/// <param name="exception">Optional exception.</param>
	/// <param name="value">Property value.</param>
	/// <param name="isAtDefault">Property is at default value.</param>
	/// <param name="shouldShow">Whether property should be shown.</param>
	/// <returns>New instance of the <see cref="PropertyGridTreeEntry" /> class.</returns>
	public PropertyGridTreeEntry([NotNull] BrowsePath browsePath,
		[NotNull] PropertyDescriptor propertyDescriptor, bool isReadOnly, [CanBeNull] Exception? exception,
		[CanBeNull] object? value,
		bool? isAtDefault, bool? shouldShow)
	{
		// Both arguments are dereferenced right below, so a null is rejected here before any field
		// is assigned.
		Always.RequiresNotNull(browsePath);
		Always.RequiresNotNull(propertyDescriptor);

		_browsePath = browsePath;

		// Descriptors may report null category, description or display name; these are mapped to
		// empty strings so the non-null string properties hold.
		_category = propertyDescriptor.Category ?? "";
		ComponentType = propertyDescriptor.ComponentType;
		_description = propertyDescriptor.Description ?? "";
		_displayName = propertyDescriptor.DisplayName ?? "";
		Exception = exception;
		IsAtDefault = isAtDefault;
		IsReadOnly = isReadOnly;
		_name = propertyDescriptor.Name;
		// A null property type from the descriptor falls back to object to keep PropertyType
		// non-null.
		_propertyType = propertyDescriptor.PropertyType ?? typeof(object);
		ShouldShow = shouldShow;
		Value = value;
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="propertyGridTreeEntry"><see cref="PropertyGridTreeEntry" /> instance to copy from.</param>
	public PropertyGridTreeEntry([NotNull] PropertyGridTreeEntry propertyGridTreeEntry)
	{
		Always.RequiresNotNull(propertyGridTreeEntry);

		// Field-by-field copy: BrowsePath, Exception and Value are shared references with the
		// source, not duplicated.
		_browsePath = propertyGridTreeEntry.BrowsePath;
		_category = propertyGridTreeEntry.Category;
		ComponentType = propertyGridTreeEntry.ComponentType;
		_description = propertyGridTreeEntry.Description;
		_displayName = propertyGridTreeEntry.DisplayName;
		Exception = propertyGridTreeEntry.Exception;
		IsAtDefault = propertyGridTreeEntry.IsAtDefault;
		IsReadOnly = propertyGridTreeEntry.IsReadOnly;
		_name = propertyGridTreeEntry.Name;
		_propertyType = propertyGridTreeEntry.PropertyType;
		ShouldShow = propertyGridTreeEntry.ShouldShow;
		Value = propertyGridTreeEntry.Value;
	}

	#endregion

	#region Public Static Properties

	/// <summary>
	/// Empty <see cref="PropertyGridTreeEntry" /> instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static PropertyGridTreeEntry Empty
	{
		// Each access builds a new instance, so callers may modify the result without affecting
		// other users of Empty.
		get { return new PropertyGridTreeEntry(); }
	}

	#endregion

	#region Public Static Operators

	/// <summary>
	/// Equality operator.
	/// </summary>
	/// <returns><b>true</b> if the objects are the same, <b>false</b> otherwise.</returns>
	/// <remarks>
	/// <b>is null</b> operator cannot be redefined.  Therefore, the operator requires <b>null</b> on either
	/// operand to be handled explicitly.  If <b>null</b> is on both operands, <b>true</b> is returned.  If <b>null</b> is on only one
	/// operand, <b>false</b> is returned.
	/// </remarks>
	public static bool operator ==([CanBeNull] PropertyGridTreeEntry left, [CanBeNull] PropertyGridTreeEntry right)
	{
		// The static object.Equals handles null on either side before calling the virtual Equals
		// override.
		return Equals(left, right);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	/// <returns><b>true</b> if the objects are not the same (different), <b>false</b> otherwise.</returns>
	/// <remarks>
	/// <b>is null</b> operator cannot be redefined.  Therefore, the operator requires <b>null</b> on either
	/// operand to be handled explicitly.  If <b>null</b> is on both operands, <b>true</b> is returned.  If <b>null</b> is on
	/// only one operand, <b>false</b> is returned.
	/// </remarks>
	public static bool operator !=([CanBeNull] PropertyGridTreeEntry left, [CanBeNull] PropertyGridTreeEntry right)
	{
		return !Equals(left, right);
	}

	#endregion

	#region Public Static Methods

	/// <summary>
	/// Gets forest traversable for <see cref="PropertyGridTreeEntry" />.
	/// </summary>
	/// <param name="component">Component.</param>
	/// <returns><see cref="IForestTraversable{Info}" /> instance.</returns>
	[NotNull]
	public static IForestTraversable<PropertyGridTreeEntry> GetForestTraversable([NotNull] object component)
	{
		// Converts one tree node into an entry, or returns null to leave out properties that are
		// not browsable.
		PropertyGridTreeEntry? ConvertTo(PropertyTreeNode propertyTreeNode)
		{
			var actualPropertyDescriptor = propertyTreeNode.PropertyDescriptor;

			object? value = null;
			var wasValueRememberedForAttributeBasedPropertyDescriptor = false;
			if (actualPropertyDescriptor is AttributeBasedPropertyDescriptor attributeBasedPropertyDescriptor)
			{
				// The value is read once through a copied descriptor and remembered, and that copy
				// is what the entry is built from, so the value is not read a second time below.
				var rememberingPropertyDescriptor = new AttributeBasedPropertyDescriptor(attributeBasedPropertyDescriptor);
				value = rememberingPropertyDescriptor.RememberValue();
				wasValueRememberedForAttributeBasedPropertyDescriptor = true;
				actualPropertyDescriptor = rememberingPropertyDescriptor;
			}
			// Browsability is checked on the possibly replaced descriptor, so a remembering copy
			// decides visibility.
			if (!actualPropertyDescriptor.IsBrowsable)
			{
				return null;
			}
			var isReadOnly = actualPropertyDescriptor.IsReadOnly;
			// PathToRoot yields leaf first; reversing gives root-to-leaf names, e.g. a node B
			// under A gives the path A, B.
			var browsePath = new BrowsePath(
				propertyTreeNode.PathToRoot().Reverse().Select(node => node.PropertyDescriptor.Name)
			);

			Exception? exception = null;
			bool? isAtDefault = default;
			bool? shouldShow = default;
			// Only getter failures wrapped in TargetInvocationException are captured; any other
			// exception type propagates out of the traversal.
			try
			{
				if (!wasValueRememberedForAttributeBasedPropertyDescriptor)
				{
					value = propertyTreeNode.GetValue();
				}
				isAtDefault = propertyTreeNode.IsAtDefault();
				shouldShow = propertyTreeNode.ShouldShow();
			}
			catch (TargetInvocationException exc)
			{
				// The inner exception is the one thrown by the property getter itself; values not
				// yet read stay null when it occurs.
				exception = exc.InnerException;
			}

			return new PropertyGridTreeEntry(browsePath, actualPropertyDescriptor, isReadOnly, exception, value,
				isAtDefault,
				shouldShow);
		}

		Always.RequiresNotNull(component);

		// Set up attribute store so that exceptions, event arguments, lists and dictionaries will be understood as expandable
		var attributeStore = new AttributeStore();
		// The second argument is passed as true for each registered type, together with an
		// expandable converter, so that nodes of these kinds can be opened in the tree.
		attributeStore.AddAttributesForType(typeof(Exception), true,
			new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
		attributeStore.AddAttributesForType(typeof(EventArgs), true,
			new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
		attributeStore.AddAttributesForType(typeof(IList), true,
			new TypeConverterAttribute(typeof(ExpandableCollectionConverter)));
		attributeStore.AddAttributesForType(typeof(IDictionary), true,
			new TypeConverterAttribute(typeof(ExpandableDictionaryConverter)));

		var propertyForestTraversable =
			new PropertyForestTraversable<PropertyGridTreeEntry>(component, ConvertTo, attributeStore);

		return propertyForestTraversable;
	}

	#endregion

	#region Public Properties

	/// <summary>
	/// Object browse path.
	/// </summary>
	[Description("The browse path of the property in the tree.")]
	[Display(AutoGenerateField = false, Order = 2, ShortName = "Browse Path")]
	[DisplayName("Browse Path")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public BrowsePath BrowsePath
	{
		get { return _browsePath; }
		// PassThroughNonNull rejects null, matching the InvalidValue attribute that declares
		// ArgumentNullException for null.
		set { _browsePath = Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// Gets or sets the name of the category to which the member belongs, as specified in the <see cref="CategoryAttribute" />.
	/// </summary>
	[DefaultValue("")]
	[Description(
		"Specifies the name of the category in which to group the property or event when displayed in a PropertyGrid control set to Categorized mode.")]
	[NotNull]
	[Display(AutoGenerateField = false, Order = 9, ShortName = "Category")]
	[DisplayName("Category")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	public string Category
	{
		get { return _category; }
		set { _category = Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// Gets the type of the component this property is bound to.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("Gets the type of the component the property is bound to.")]
	[Display(AutoGenerateField = false, Order = 10, ShortName = "Component Type")]
	[DisplayName("Component Type")]
	[PropertyBehavior(true)]
	public Type? ComponentType { get; set; }

	/// <summary>
	/// Gets or sets the user-friendly description of the member, as specified in the <see cref="DescriptionAttribute" />.
	/// </summary>
	[DefaultValue("")]
	[Description("Specifies a description for a property or event.")]
	[Display(AutoGenerateField = false, Order = 19, ShortName = "Description")]
	[DisplayName("Description")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string Description
	{
		get { return _description; }
		set { _description = Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// Gets the name that can be displayed in a window like a Properties window.
	/// </summary>
	[DefaultValue("")]
	[Description(
		"Specifies the display name for a property, event, or public void method which takes no arguments.")]
	[Display(AutoGenerateField = true, Order = 11, ShortName = "Display Name")]
	[DisplayName("Display Name")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string DisplayName
	{
		get { return _displayName; }
		set { _displayName = Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// The exception associated with getting the property value.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("The exception associated with getting the property value.")]
	[Display(AutoGenerateField = false, Order = 15, ShortName = "Exception")]
	[DisplayName("Exception")]
	[PropertyBehavior(true)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public Exception? Exception { get; set; }

	/// <summary>
	/// The type of exception associated with getting the property value.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("The type of exception associated with getting the property value.")]
	[Display(AutoGenerateField = false, Order = 16, ShortName = "Exception Type")]
	[DisplayName("Exception Type")]
	public Type? ExceptionType
	{
		// Derived from Exception, so it is null whenever the value was read without failure.
		get { return Exception?.GetType(); }
	}

	/// <summary>
	/// The name of the type of exception associated with getting the property value.
	/// </summary>
	[DefaultValue("")]
	[Description("The name of the type of exception associated with getting the property value.")]
	[Display(AutoGenerateField = false, Order = 17, ShortName = "Exception Type Name")]
	[DisplayName("Exception Type Name")]
	[NotNull]
	public string ExceptionTypeName
	{
		get { return ExceptionType?.Name ?? ""; }
	}

	/// <summary>
	/// Determines whether the property has its default value.
	/// </summary>
	[ColumnDisplay(RefinementRank = 0, MaximumWidth = 7)]
	[DefaultValue(null)]
	[Description("Determines whether the property has its default value.")]
	[Display(AutoGenerateField = true, Order = 13, ShortName = "Is At Default")]
	[DisplayName("Is At Default")]
	[PropertyBehavior(true)]
	public bool? IsAtDefault { get; set; }

	/// <summary>
	/// Indicates whether this property is read-only.
	/// </summary>
	[ColumnDisplay(RefinementRank = 0, MaximumWidth = 9)]
	[DefaultValue(false)]
	[Description("Specifies whether the property this attribute is bound to is read-only or read/write.")]
	[Display(AutoGenerateField = true, Order = 8, ShortName = "Is Read-Only")]
	[DisplayName("Is Read-Only")]
	[PropertyBehavior(true)]
	public bool IsReadOnly { get; set; }

	/// <summary>
	/// The level of the property in the tree.
	/// </summary>
	[DefaultValue(0)]
	[Description("Gets the level of the property in the tree.")]
	[Display(AutoGenerateField = false, Order = 1, ShortName = "Level")]
	[DisplayName("Level")]
	public int Level
	{
		// Depth equals the number of path segments, so a top-level property under root has level 1
		// and the root path has 0.
		get { return BrowsePath.Length; }
	}

	/// <summary>
	/// The name of the property.
	/// </summary>
	[DefaultValue("")]
	[Description("Gets the name of the property.")]
	[Display(AutoGenerateField = false, Order = 4, ShortName = "Name")]
	[DisplayName("Name")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string Name
	{
		get { return _name; }
		set { _name = Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// The browse path of the property parent in the tree.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("The browse path of the property parent in the tree.")]
	[Display(AutoGenerateField = false, Order = 3, ShortName = "Parent Browse Path")]
	[DisplayName("Parent Browse Path")]
	public BrowsePath? ParentBrowsePath
	{
		// The empty (root) path has no parent and yields null instead of calling GetParentPath.
		get { return BrowsePath.IsEmpty ? null : BrowsePath.GetParentPath(); }
	}

	/// <summary>
	/// The type of property of this member.
	/// </summary>
	[Description("Gets the type of the property.")]
	[Display(AutoGenerateField = false, Order = 6, ShortName = "Property Type")]
	[DisplayName("Property Type")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public Type PropertyType
	{
		get { return _propertyType; }
		set { _propertyType = Always.PassThroughNonNull(value); }
	}

	/// <summary>
	/// Name of the type of the property.
	/// </summary>
	[DefaultValue("")]
	[Description("Gets the name of the type of the property.")]
	[Display(AutoGenerateField = true, Order = 7, ShortName = "Property Type Name")]
	[DisplayName("Property Type Name")]
	[NotNull]
	public string PropertyTypeName
	{
		get { return PropertyType.Name; }
	}

	/// <summary>
	/// Determines whether the property should be shown.
	/// </summary>
	[ColumnDisplay(RefinementRank = 0, MaximumWidth = 7)]
	[DefaultValue(null)]
	[Description("Determines whether the property should be shown.")]
	[Display(AutoGenerateField = true, Order = 14, ShortName = "Should Show")]
	[DisplayName("Should Show")]
	[PropertyBehavior(true)]
	public bool? ShouldShow { get; set; }

	/// <summary>
	/// Determines whether obtaining the property value has succeeded.
	/// </summary>
	[DefaultValue(true)]
	[Description("Determines whether obtaining the property value has succeeded.")]
	[Display(AutoGenerateField = true, Order = 18, ShortName = "Succeeded")]
	[DisplayName("Succeeded")]
	public bool Succeeded
	{
		// True whenever no exception was recorded, including entries that never attempted a read.
		get { return Exception == null; }
	}

	/// <summary>
	/// The value of the property.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("The value of the property.")]
	[Display(AutoGenerateField = false, Order = 12, ShortName = "Value")]
	[DisplayName("Value")]
	[PropertyBehavior(true)]
	public object? Value { get; set; }

	#endregion

	#region Public Methods

	/// <summary>
	/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
	/// </summary>
	/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
	/// <returns><b>true</b> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <b>false</b>.</returns>
	/// <remarks>Note that the default value of a nullable type instance is <b>null</b>, not an instance of the type.</remarks>
	public override bool Equals(object? obj)
	{
		// Null and different runtime types are rejected first so the cast below cannot fail and
		// subclasses never equal the base type.
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((PropertyGridTreeEntry)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>A hash code for the current Object.</returns>
	public override int GetHashCode()
	{
		unchecked
		{
			// Only the base hash and the browse path are mixed in; all other fields compared in
			// Equals may differ between equal-hash entries, which is consistent since equal
			// entries share the path.
			var result = base.GetHashCode();
			// Multiplying by the prime 397 before XOR keeps the base hash and path hash from
			// cancelling when they coincide.
			result = (result*397) ^ _browsePath.GetHashCode();
			return result;
		}
	}

	/// <summary>
	/// Returns a <see cref="System.String" /> that represents this instance.
	/// </summary>
	/// <returns>
	/// A <see cref="System.String" /> that represents this instance.
	/// </returns>
	public override string ToString()
	{
		return $"{Name} = {Value}";
	}

	/// <summary>
	/// Makes a deep copy of the object.
	/// </summary>
	/// <returns>Deep copy of object's state.</returns>
	public override object Clone()
	{
		// Copies through the copy constructor, so Value and Exception references are shared rather
		// than duplicated.
		return DeepClone();
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// Determines whether the specified <see cref="Info" /> instance is equal to this instance.
	/// </summary>
	/// <param name="other">The <see cref="Info" /> instance to compare with this instance.</param>
	/// <returns><b>true</b> if the specified <see cref="Info" /> instance is equal to this instance; otherwise, <b>false</b>.</returns>
	/// <remarks>Note that the default value of a nullable type instance is <b>null</b>, not an instance of the type.</remarks>
	protected bool Equals([NotNull] PropertyGridTreeEntry other)
	{
		// Callers reach this only after the runtime-type check in Equals(object), so other is
		// never null there.
		Always.RequiresNotNull(other);
		// Value and Exception are compared with the static Equals, so two nulls count as equal and
		// otherwise their own Equals decides.
		return
			base.Equals(other) &&
			_browsePath.Equals(other._browsePath) &&
			_category == other._category &&
			_description == other._description &&
			_displayName == other._displayName &&
			_name == other._name &&
			_propertyType == other._propertyType &&
			ComponentType == other.ComponentType &&
			Equals(Exception, other.Exception) &&
			IsAtDefault == other.IsAtDefault &&
			IsReadOnly == other.IsReadOnly &&
			ShouldShow == other.ShouldShow &&
			Equals(Value, other.Value);
	}

	#endregion

	#region Private Methods

	[NotNull]
	private PropertyGridTreeEntry DeepClone()
	{
		return new PropertyGridTreeEntry(this);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion

	#region Internal Methods

	// ReSharper disable UnusedMember.Local

	private void ResetBrowsePath()
	{
		// Reset target for the designer convention that pairs Reset and ShouldSerialize methods by
		// property name.
		BrowsePath = new BrowsePath();
	}

	private bool ShouldSerializeBrowsePath()
	{
		// Returns true only for a non-empty path, so serialization is requested when the path has
		// segments.
		return BrowsePath.Length != 0;
	}

	// ReSharper restore UnusedMember.Local

	#endregion

	#region Instance Fields

	[NotNull] private Type _propertyType;
	[NotNull] private BrowsePath _browsePath = BrowsePath.Root;
	[NotNull] private string _category = "";
	[NotNull] private string _description = "";
	[NotNull] private string _displayName = "";
	[NotNull] private string _name = "";

	#endregion
}
