using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Identification;

/// <summary>
/// An <see cref="INamedValues"/> implementation that uses properties and fields of an object.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public sealed class PropertyOrFieldNamedValues : IMemberAttributes, INamedValues
{
	// Members

	/// <summary>
	/// Creates a new instance of the <see cref="PropertyOrFieldNamedValues"/> class.
	/// </summary>
	/// <param name="instance">
	/// The object whose properties and fields will be used as the list of names.
	/// If <c>null</c> is specified, only static properties and fields will be taken into account.
	/// </param>
	/// <param name="providingType">
	/// The <see cref="Type"/> whose instance's properties and fields provide the list of items.
	/// </param>
	public PropertyOrFieldNamedValues([CanBeNull] object instance, [NotNull] Type providingType)
		: this(
			instance,
			providingType: Always.PassThroughNonNull(providingType, nameof(providingType)),
			valueType: Always.PassThroughNonNull(providingType, nameof(providingType))
		)
	{
	}

	/// <summary>
	/// Creates a new instance of the <see cref="PropertyOrFieldNamedValues"/> class.
	/// </summary>
	/// <param name="instance">
	/// The object whose properties and fields will be used as the list of names.
	/// If <c>null</c> is specified, only static properties and fields will be taken into account.
	/// </param>
	/// <param name="providingType">
	/// The <see cref="Type"/> whose instance's properties and fields provide the list of items.
	/// </param>
	/// <param name="valueType">
	/// The <see cref="Type"/> of values; only properties and fields of this type will be taken into account.
	/// </param>
	public PropertyOrFieldNamedValues([CanBeNull] object instance, [NotNull] Type providingType,
		[NotNull] Type valueType)
		: this(
			instance,
			providingType: Always.PassThroughNonNull(providingType, nameof(providingType)),
			valueType: Always.PassThroughNonNull(valueType, nameof(valueType)),
			valueEqualityComparer: EqualityComparer<object>.Default,
			recognizeObsolete: true,
			listObsolete: true
		)
	{
	}

	/// <summary>
	/// Creates a new instance of the <see cref="PropertyOrFieldNamedValues"/> class.
	/// </summary>
	/// <param name="instance">
	/// The object whose properties and fields will be used as the list of names.
	/// If <c>null</c> is specified, only static properties and fields will be taken into account.
	/// </param>
	/// <param name="providingType">
	/// The <see cref="Type"/> whose instance's properties and fields provide the list of items.
	/// </param>
	/// <param name="valueType">
	/// The <see cref="Type"/> of values; only properties and fields of this type will be taken into account.
	/// </param>
	/// <param name="recognizeObsolete">
	/// Determines whether to recognize obsolete names.
	/// </param>
	/// <param name="listObsolete">
	/// Determines whether obsolete names are listed by <see cref="GetNames"/> and values are listed by
	/// <see cref="GetValues"/>, as well as their translation performed by <see cref="FindName"/> and
	/// <see cref="FindValue"/> methods.
	/// </param>
	public PropertyOrFieldNamedValues([CanBeNull] object instance, [NotNull] Type providingType,
		[NotNull] Type valueType, bool recognizeObsolete, bool listObsolete)
		: this(
			instance,
			providingType: Always.PassThroughNonNull(providingType, nameof(providingType)),
			valueType: Always.PassThroughNonNull(valueType, nameof(valueType)),
			valueEqualityComparer: EqualityComparer<object>.Default,
			recognizeObsolete: recognizeObsolete,
			listObsolete: listObsolete
		)
	{
	}

	/// <summary>
	/// Creates a new instance of the <see cref="PropertyOrFieldNamedValues"/> class.
	/// </summary>
	/// <param name="instance">
	/// The object whose properties and fields will be used as the list of names.
	/// If <c>null</c> is specified, only static properties and fields will be taken into account.
	/// </param>
	/// <param name="providingType">
	/// The <see cref="Type"/> whose instance's properties and fields provide the list of items.
	/// </param>
	/// <param name="valueType">
	/// The <see cref="Type"/> of values; only properties and fields of this type will be taken into account.
	/// </param>
	/// <param name="valueEqualityComparer">
	/// An equality comparer to compare instances of the field values.
	/// </param>
	public PropertyOrFieldNamedValues([CanBeNull] object instance, [NotNull] Type providingType,
		[NotNull] Type valueType, [NotNull] IEqualityComparer<object> valueEqualityComparer)
		: this(
			instance,
			providingType: Always.PassThroughNonNull(providingType, nameof(providingType)),
			valueType: Always.PassThroughNonNull(valueType, nameof(valueType)),
			valueEqualityComparer: Always.PassThroughNonNull(valueEqualityComparer, nameof(valueEqualityComparer)),
			recognizeObsolete: true,
			listObsolete: true
		)
	{
	}

	/// <summary>
	/// Serializes the lazy initialization of the member lists and both name dictionaries, so
	/// concurrent first calls never build a cache twice.
	/// </summary>
	[NotNull]
	private readonly object _serialize = new object();

	/// <summary>
	/// Creates a new instance of the <see cref="PropertyOrFieldNamedValues"/> class.
	/// </summary>
	/// <param name="instance">
	/// The object whose properties and fields will be used as the list of names.
	/// If <c>null</c> is specified, only static properties and fields will be taken into account.
	/// </param>
	/// <param name="providingType">
	/// The <see cref="Type"/> whose instance's properties and fields provide the list of items.
	/// </param>
	/// <param name="valueType">
	/// The <see cref="Type"/> of values; only properties and fields of this type will be taken into account.
	/// </param>
	/// <param name="valueEqualityComparer">
	/// An equality comparer to compare instances of the field values.
	/// </param>
	/// <param name="recognizeObsolete">
	/// Determines whether to recognize obsolete names.
	/// </param>
	/// <param name="listObsolete">
	/// Determines whether obsolete names are listed by <see cref="GetNames"/> and values are listed by
	/// <see cref="GetValues"/>, as well as their translation performed by <see cref="FindName"/> and
	/// <see cref="FindValue"/> methods.
	/// </param>
	public PropertyOrFieldNamedValues([CanBeNull] object instance, [NotNull] Type providingType,
		[NotNull] Type valueType, [NotNull] IEqualityComparer<object> valueEqualityComparer, bool recognizeObsolete,
		bool listObsolete)
	{
		// The chained constructors already validate through PassThroughNonNull, but this
		// constructor is public too and must check on its own.
		Always.RequiresNotNull(providingType, nameof(providingType));
		Always.RequiresNotNull(valueType, nameof(valueType));
		Always.RequiresNotNull(valueEqualityComparer, nameof(valueEqualityComparer));

		_instance = instance;
		ListObsolete = listObsolete;
		RecognizeObsolete = recognizeObsolete;
		ProvidingType = providingType;
		ValueEqualityComparer = valueEqualityComparer;
		ValueType = valueType;
	}

	/// <summary>
	/// Determines whether obsolete names are listed by <see cref="GetNames"/> and values are listed by <see cref="GetValues"/>,
	/// as well as their translation performed by <see cref="FindName"/> and <see cref="FindValue"/> methods.
	/// </summary>
	public bool ListObsolete { get; private set; }

	/// <summary>
	/// A combined and properly escaped list of currently defined names (including the <c>null</c> name if there is one).
	/// </summary>
	[NotNull]
	public string NameChoiceString
	{
		// The null name is included, so a member whose value is null still shows up as a choice.
		get { return string.Join("|", NamesWithNull); }
	}

	/// <summary>
	/// Returns only the properly returnable names of the <see cref="Names"/> collection.
	/// </summary>
	/// <remarks>
	/// Names are properly returnable only if their corresponding value is assignable to the value type of the container.
	/// This property is useful for property editing.
	/// </remarks>
	[ItemNotNull]
	[NotNull]
	public IReadOnlyList<string> Names
	{
		get
		{
			// Names reads _nameList, which only AssureNameDictionaryRetrieved fills; skipping this
			// call would leave it null.
			AssureNameDictionaryRetrieved();
			// A fresh copy is returned so callers never hold or change the cached list.
			return _nameList.ToList().AsReadOnly();
		}
	}

	/// <summary>
	/// Gets the <see cref="Type"/> whose instance's properties and fields provide the list of items.
	/// </summary>
	[NotNull]
	public Type ProvidingType { get; }

	/// <summary>
	/// Determines whether to recognize obsolete names.
	/// </summary>
	public bool RecognizeObsolete { get; }

	/// <summary>
	/// An equality comparer to compare instances of the field values.
	/// </summary>
	[NotNull]
	public IEqualityComparer<object> ValueEqualityComparer { get; }

	/// <summary>
	/// Gets the <see cref="Type"/> of values; only properties and fields of this type will be taken into account.
	/// </summary>
	[NotNull]
	public Type ValueType { get; }


	// IMemberAttributes members

	/// <summary>
	/// Gets the attributes of a member specified by its name.
	/// </summary>
	/// <param name="memberName">
	/// The name of the member.
	/// </param>
	/// <returns>
	/// An enumeration of attributes (<see cref="Attribute"/> instances) or an empty enumeration if there are no attributes.
	/// </returns>
	/// <exception cref="MemberNotFoundException">
	/// There is no member of the specified <paramref name="memberName"/>.
	/// </exception>
	public IEnumerable<Attribute> GetAttributes(string memberName)
	{
		Always.RequiresNotNull(memberName, nameof(memberName));

		// Properties win over fields when both share a name; the static or instance choice follows
		// whether _instance is null.
		var propertyInfo = ProvidingType.FindPropertyInfo(_instance, memberName);
		if (propertyInfo != null)
		{
			return propertyInfo.GetCustomAttributes<Attribute>();
		}
		var fieldInfo = ProvidingType.FindFieldInfo(_instance, memberName);
		if (fieldInfo != null)
		{
			return fieldInfo.GetCustomAttributes<Attribute>();
		}

		// Not found
		throw new MemberNotFoundException(memberName).SetErrorId("BriviNex.{0941D236}");
	}

	// INamedValues members

	/// <summary>
	/// Retrieves a name, given a value.
	/// </summary>
	/// <param name="value">Value to look name for.</param>
	/// <param name="name">On success, receives the name.</param>
	/// <returns>Return value indicating success (<c>true</c>) or failure (<c>false</c>).</returns>
	public bool FindName(object value, out string name)
	{
		// Assigned first because an out parameter must be set on every return path.
		name = null;

		// Make sure the dictionary is retrieved
		AssureNameDictionaryRetrieved();

		// Handle the null value reference
		if (value == null)
		{
			// A non-obsolete null name takes precedence over an obsolete one.
			if (_nullName != null)
			{
				name = _nullName;
				return true;
			}

			// The obsolete null name is only set once ObsoleteNameDictionary has been read, since
			// that read fills it; before then this branch finds null. Null values never reach the
			// dictionaries, so they are checked separately here.
			if (_obsoleteNullName != null)
			{
				name = _obsoleteNullName;
				return true;
			}

			return false;
		}

		// Try to get the name from the not-obsolete dictionary
		if (NameDictionary.TryGetValue(value, out name))
			return true;

		// Try to get the name from the obsolete dictionary
		if (ObsoleteNameDictionary.TryGetValue(value, out name))
			return true;

		return false;
	}

	/// <summary>
	/// Retrieves a value, given a name.
	/// </summary>
	/// <remarks>
	/// The values are queried at the time of calling this method; there is no caching performed.
	/// </remarks>
	/// <param name="name">Name to look for.</param>
	/// <param name="value">On success, receives the value.</param>
	/// <returns>Return value indicating success (<c>true</c>) or failure (<c>false</c>).</returns>
	public bool FindValue(string name, out object value)
	{
		// Unlike FindName, this reads the member live through reflection each call, so a changed
		// value is seen at once and obsolete members are found too.
		Always.RequiresNotNull(name, nameof(name));

		// Try to get it via reflection
		return ProvidingType.AttemptGetPropertyOrFieldValue(_instance, name, out value);
	}

	IEnumerable<string> INamedValues.GetNames()
	{
		AssureNameDictionaryRetrieved();

		// Values of a dictionary keyed by value, so two members with equal values list only the
		// later name, and null-valued members are absent.
		var result = NameDictionary.Values;
		if (!ListObsolete)
			return result;

		return result.Concat(ObsoleteNameDictionary.Values);
	}

	/// <summary>
	/// Gets an enumeration of values.
	/// </summary>
	/// <returns>An enumeration of values.</returns>
	public IEnumerable<object> GetValues()
	{
		AssureNameDictionaryRetrieved();

		// Null values are not keys, so the value of a null-named member never appears here.
		var result = NameDictionary.Keys;
		if (!ListObsolete)
			return result;

		return result.Concat(ObsoleteNameDictionary.Keys);
	}

	#region Support properties

	[NotNull]
	private IEnumerable<FieldInfo> FieldInfos
	{
		get
		{
			lock (_serialize)
			{
				if (_fieldInfos == null)
				{
					// The Where is deferred: the filter runs on each enumeration, not once. With a
					// null instance only static public fields qualify, otherwise only instance
					// ones.
					_fieldInfos = ProvidingType.GetRuntimeFields()
						.Where(info => info.IsStatic == (_instance == null) && info.IsPublic);
				}
				return _fieldInfos;
			}
		}
	}

	[ElementsNotNull]
	[NotNull]
	private Dictionary<object, string> NameDictionary
	{
		get
		{
			AssureNameDictionaryRetrieved();
			return _nameDictionary;
		}
	}

	/// <summary>
	/// The names of the <see cref="Names"/> collection, followed by the <c>null</c> name if there is one.
	/// </summary>
	/// <remarks>
	/// Names are properly returnable only if their corresponding value is assignable to the value type of the container.
	/// This property is useful for property editing.
	/// </remarks>
	[ItemNotNull]
	[NotNull]
	public IReadOnlyList<string> NamesWithNull
	{
		get
		{
			var names = Names;
			if (_nullName != null)
			{
				// A new list is built so the cached Names copy stays unchanged; the null name
				// always goes last.
				names = new List<string>(names).AppendOne(_nullName).ToList();
			}
			return names;
		}
	}

	[ElementsNotNull]
	[NotNull]
	private Dictionary<object, string> ObsoleteNameDictionary
	{
		get
		{
			lock (_serialize)
			{
				// Create the dictionaries
				if (_obsoleteNameDictionary == null)
				{
					// With RecognizeObsolete false, obsolete members stay unknown to name lookups,
					// but FindValue still reaches them through reflection.
					if (RecognizeObsolete)
					{
						// The name list from the obsolete pass is discarded; only the non-obsolete
						// pass feeds Names.
						RetrieveNames(PropertyInfos, FieldInfos, true, out _obsoleteNameDictionary, out _,
							out _obsoleteNullName);
					}
					else
					{
						// Rather than to return null, return an empty dictionary
						_obsoleteNameDictionary = new Dictionary<object, string>();
					}
				}
				return _obsoleteNameDictionary;
			}
		}
	}

	[NotNull]
	private IEnumerable<PropertyInfo> PropertyInfos
	{
		get
		{
			lock (_serialize)
			{
				if (_propertyInfos == null)
				{
					// Only properties with a public getter qualify; write-only or private-getter
					// properties are skipped because their value cannot be read.
					_propertyInfos = ProvidingType.GetRuntimeProperties()
						.Where(info => info.IsStatic() == (_instance == null) && info.GetMethod != null && info.GetMethod.IsPublic);
				}
				return _propertyInfos;
			}
		}
	}

	#endregion

	#region Support methods

	private void AssureNameDictionaryRetrieved()
	{
		lock (_serialize)
		{
			if (_nameDictionary == null)
			{
				// Only non-obsolete members go here; obsolete ones are collected separately on
				// demand.
				RetrieveNames(PropertyInfos, FieldInfos, false, out _nameDictionary, out _nameList, out _nullName);
			}
		}
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// One pass collects either only obsolete or only non-obsolete members, so the two dictionaries
	/// never share a member.
	/// </summary>
	private void RetrieveNames([NotNull] IEnumerable<PropertyInfo> propertyInfos,
		[NotNull] IEnumerable<FieldInfo> fieldInfos, bool obsolete,
		[ElementsNotNull] [NotNull] out Dictionary<object, string> nameDictionary,
		[ItemNotNull] [NotNull] out List<string> nameList, [CanBeNull] out string nullName)
	{
		// Initialize
		nameDictionary = new Dictionary<object, string>(ValueEqualityComparer);
		// Properties are scanned before fields, so on equal values a field name overwrites the
		// property name in the dictionary, while nameList keeps both.
		nameList = new List<string>();
		nullName = null;

		// --- Properties first ---
		foreach (var propertyInfo in propertyInfos)
		{
			var propertyType = propertyInfo.PropertyType;
			// A member is taken when its declared type can be assigned to ValueType, so subtypes
			// count as well.
			if (!ValueType.IsAssignableFrom(propertyType))
				continue;

			// Skip if not-browsable
			var browsableAttribute = propertyInfo.GetCustomAttribute<System.ComponentModel.BrowsableAttribute>();
			// Only an explicit Browsable(false) hides a member; a missing attribute keeps it.
			if (browsableAttribute is { Browsable: false })
				continue;

			// Whether it is obsolete or not has to equal the requirement - do not continue otherwise
			if ((propertyInfo.GetCustomAttribute<ObsoleteAttribute>(false) != null) != obsolete)
				continue;

			// Get the name
			var name = propertyInfo.Name;

			// Get the value and update tables
			var value = propertyInfo.GetValue(_instance, null);
			// When several members are null, the last one scanned wins as the null name.
			if (value == null)
			{
				nullName = name;
			}
			else
			{
				// The indexer, not Add, so a duplicate value replaces the earlier name without
				// throwing; the key is matched with ValueEqualityComparer.
				nameDictionary[value] = name;
				nameList.Add(name);
			}
		}

		// --- Then public fields ---
		foreach (var fieldInfo in fieldInfos)
		{
			var fieldType = fieldInfo.FieldType;
			if (!ValueType.IsAssignableFrom(fieldType))
				continue;

			// Skip if not-browsable
			var browsableAttribute = fieldInfo.GetCustomAttribute<System.ComponentModel.BrowsableAttribute>();
			if (browsableAttribute is { Browsable: false })
				continue;

			// Whether it is obsolete or not has to equal the requirement - do not continue otherwise
			if ((fieldInfo.GetCustomAttribute<ObsoleteAttribute>(false) != null) != obsolete)
				continue;

			// Get the name
			var name = fieldInfo.Name;

			// Get the value and update tables
			var value = fieldInfo.GetValue(_instance);
			if (value == null)
			{
				nullName = name;
			}
			else
			{
				nameDictionary[value] = name;
				nameList.Add(name);
			}
		}
	}

	#endregion

	#region Private fields

	[CanBeNull]
	private IEnumerable<FieldInfo> _fieldInfos;

	[CanBeNull]
	private readonly object _instance;

	[CanBeNull]
	[ElementsNotNull]
	private Dictionary<object, string> _nameDictionary;

	[CanBeNull]
	[ItemNotNull]
	private List<string> _nameList;

	[CanBeNull]
	private string _nullName;

	[CanBeNull]
	[ElementsNotNull]
	private Dictionary<object, string> _obsoleteNameDictionary;

	[CanBeNull]
	private string _obsoleteNullName;

	[CanBeNull]
	private IEnumerable<PropertyInfo> _propertyInfos;

	#endregion
}
