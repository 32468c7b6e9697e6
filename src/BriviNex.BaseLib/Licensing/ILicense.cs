using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// A license: a set of defined data fields with their values, and the activation data and key that
/// bind them together.
/// </summary>
[ComVisible(false)]
public interface ILicense
{
	/// <summary>
	/// The activation data, computed from the field values; <c>null</c> when there are none.
	/// </summary>
	[CanBeNull]
	byte[] ActivationData { get; }

	/// <summary>
	/// The activation key; <c>null</c> when there is none.
	/// </summary>
	[CanBeNull]
	byte[] ActivationKey { get; set; }

	/// <summary>
	/// The definitions of the data fields of the license.
	/// </summary>
	[NotNull]
	[ItemNotNull]
	IEnumerable<LicenseDataFieldDefinition> DataFieldDefinitions { get; }

	/// <summary>
	/// The size of the activation key, in bytes (0 when there is no key).
	/// </summary>
	uint KeySize { get; }

	/// <summary>
	/// A copy of the values of the data fields, keyed by the field names.
	/// </summary>
	[NotNull]
	StringObjectDictionary ValueDictionary { get; }

	/// <summary>
	/// Whether the license has been verified.
	/// </summary>
	bool Verified { get; set; }

	/// <summary>
	/// The version of the license format.
	/// </summary>
	int Version { get; set; }

	/// <summary>
	/// Adds the definition of a data field, which must not be defined yet, with the default value of
	/// its type.
	/// </summary>
	void AddDefinition([NotNull] LicenseDataFieldDefinition licenseDataFieldDefinition);

	/// <summary>
	/// Finds the definition of the data field with the given name.
	/// </summary>
	/// <returns><c>true</c> when the field is defined.</returns>
	[MustUseReturnValue]
	bool FindDefinition([NotNull] string name, [CanBeNull] out LicenseDataFieldDefinition licenseDataFieldDefinition);

	/// <summary>
	/// Returns the definition of the data field with the given name, which must be defined.
	/// </summary>
	[NotNull]
	LicenseDataFieldDefinition GetDefinition([NotNull] string name);

	/// <summary>
	/// Returns the value of a double-word data field.
	/// </summary>
	uint GetDWordField([NotNull] string name);

	/// <summary>
	/// Returns the value of a file time data field.
	/// </summary>
	long GetFileTimeField([NotNull] string name);

	/// <summary>
	/// Returns the value of a multi-string data field.
	/// </summary>
	[NotNull]
	string[] GetMultiStringField([NotNull] string name);

	/// <summary>
	/// Returns the value of a quad-word data field.
	/// </summary>
	ulong GetQWordField([NotNull] string name);

	/// <summary>
	/// Returns the value of a string data field.
	/// </summary>
	[NotNull]
	string GetStringField([NotNull] string name);

	/// <summary>
	/// Determines whether the license has a data field with the given name.
	/// </summary>
	bool HasField([NotNull] string name);

	/// <summary>
	/// Invokes (starts using) the license.
	/// </summary>
	/// <returns><c>true</c> when the license could be invoked.</returns>
	bool Invoke();

	/// <summary>
	/// Determines whether the license is invalid for the given licensed entity.
	/// </summary>
	/// <param name="licensedEntityInformation">The information about the licensed entity, if any.</param>
	/// <param name="offendingDataField">The name of the data field that makes the license invalid.</param>
	/// <returns><c>true</c> when the license is invalid.</returns>
	bool IsInvalid([CanBeNull] LicensedEntityInformation licensedEntityInformation, [CanBeNull] out string offendingDataField);

	/// <summary>
	/// Removes all data fields.
	/// </summary>
	void RemoveAllDataFields();

	/// <summary>
	/// Revokes (stops using) the license.
	/// </summary>
	void Revoke();

	/// <summary>
	/// Defines the data fields from their definition strings.
	/// </summary>
	void SetDefinitionStrings([CanBeNull] [ItemNotNull] string[] definitionStrings);

	/// <summary>
	/// Sets the value of a double-word data field.
	/// </summary>
	void SetDWordField([NotNull] string name, uint value);

	/// <summary>
	/// Sets the value of a file time data field.
	/// </summary>
	void SetFileTimeField([NotNull] string name, long value);

	/// <summary>
	/// Sets the value of a multi-string data field.
	/// </summary>
	void SetMultiStringField([NotNull] string name, [NotNull] string[] value);

	/// <summary>
	/// Sets the value of a quad-word data field.
	/// </summary>
	void SetQWordField([NotNull] string name, ulong value);

	/// <summary>
	/// Sets the value of a string data field.
	/// </summary>
	void SetStringField([NotNull] string name, [NotNull] string value);
}
