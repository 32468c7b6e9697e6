using System.Reflection;

namespace BriviNex.BaseLib.ComTypes;

/// <summary>
/// COM view of the exception that is thrown when a method result (return value or an argument) is not valid.
/// </summary>
[ComVisible(true)]
[Description("The exception that is thrown when a method result (return value or an argument) is not valid.")]
[Guid("2B7D4E91-5C3A-4F06-8E1D-9A6C0B3F7E24")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Exception2))]
public interface _ResultException
{
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	Type GetType();

	[CanBeNull]
	[DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	[CanBeNull]
	MethodBase Method { [Description("Gets the method that provided the invalid result.")] get; }

	[NotNull]
	string ParamName { [Description("Gets the name of the parameter that causes this exception. Empty for the method return value.")] get; }

	[CanBeNull]
	string Message { [Description("Gets a message that describes the current exception.")] get; }

	[CanBeNull]
	string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

	[CanBeNull]
	string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

	[CanBeNull]
	string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

	[CanBeNull]
	Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

	[CanBeNull]
	MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

	[CanBeNull]
	[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
	Exception GetBaseException();

	[Description("Sets the SerializationInfo with information about the exception.")]
	void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
}
