namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Prepares a license from a grant, sets its fields, and makes its binary data.
/// </summary>
[ComVisible(false)]
public interface ILicenseMaker
{
	/// <summary>
	/// The license IDs assigned to the individual grants.
	/// </summary>
	[NotNull]
	[ItemNotNull]
	IEnumerable<string> GrantIds { get; }

	/// <summary>
	/// Abandons the license being prepared.
	/// </summary>
	void AbandonLicense();

	/// <summary>
	/// Creates a license from the specified grant, with the specified secret base.
	/// </summary>
	/// <param name="grantId">The ID of the grant.</param>
	/// <param name="secretBase">The string used as a base for computing the secret key.</param>
	void CreateLicense([NotNull] string grantId, [NotNull] string secretBase);

	/// <summary>
	/// Returns the definition of the specified license field.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <returns><c>null</c> if the definition of the field does not exist.</returns>
	[CanBeNull]
	LicenseDataFieldDefinition GetFieldDefinition([NotNull] string name);

	/// <summary>
	/// Returns the validator of the specified license field.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <returns><c>null</c> if the validator does not exist.</returns>
	[CanBeNull]
	string GetFieldValidator([NotNull] string name);

	/// <summary>
	/// Returns the value of the specified license field.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	[CanBeNull]
	object GetLicenseField([NotNull] string name);

	/// <summary>
	/// Makes the binary data of the license being prepared.
	/// </summary>
	[NotNull]
	byte[] MakeLicenseBinary();

	/// <summary>
	/// Sets the value of the specified license field.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="value">The value of the field.</param>
	void SetLicenseField([NotNull] string name, [CanBeNull] object value);
}
