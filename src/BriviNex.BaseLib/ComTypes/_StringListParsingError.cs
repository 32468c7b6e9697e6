namespace BriviNex.BaseLib.ComTypes;

/// <summary>
/// COM view of an error in string list parsing.
/// </summary>
[ComVisible(true)]
[Description("Represents an error in string list parsing.")]
[Guid("6E0C1B5D-3F2A-4C8E-9A47-7D1B2E5F8C31")]
[MembersFrom(typeof(_GenericError))]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _StringListParsingError
{
	[CanBeNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	Type GetType();

	[DispId(0)]
	[CanBeNull]
	string DisplayString { [Description("The display string for the current object.")] get; }

	[NotNull]
	Enum Code { [Description("The code of the current error.")] get; }

	[NotNull]
	Type CodeType { [Description("The type of the error code.")] get; }

	[CanBeNull]
	Exception InnerException { [Description("The exception instance that caused the current error.")] get; }

	[NotNull]
	string Message { [Description("A message that describes the current error.")] get; }
}
