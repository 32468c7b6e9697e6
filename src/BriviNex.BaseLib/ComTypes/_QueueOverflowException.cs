namespace BriviNex.BaseLib.ComTypes;

#region Using directives

using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// An exception thrown when it was not possible to enqueue more elements into the queue.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("An exception thrown when it was not possible to enqueue more elements into the queue.")]
[Guid("28E02B54-6074-49BE-BB66-AD20387F2058")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
public interface _QueueOverflowException
{
	#region Public Methods

	/// <override>
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	/// </override>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Returns the exact <see cref="Type"/> of the current instance.
	/// </summary>
	/// <returns>
	/// A <see cref="Type"/> object representing the exact runtime type of the current instance.
	/// </returns>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	// ReSharper disable once Annotations.ComOverride
	Type GetType();

	#endregion

	#region Public Properties

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	[Description("The display string for the current object.")]
	// ReSharper disable once Annotations.ComOverride
	string DisplayString { get; }

	/// <summary>
	/// Gets a message that describes the current exception.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets a message that describes the current exception.")]
	string Message { get; }

	/// <summary>
	/// Gets a string representation of the immediate frames on the call stack.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets a string representation of the immediate frames on the call stack.")]
	string StackTrace { get; }

	/// <summary>
	/// Gets or sets a link to the help file associated with this exception.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets or sets a link to the help file associated with this exception.")]
	string HelpLink { get; set; }

	/// <summary>
	/// Gets or sets the name of the application or the object that causes the error.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets or sets the name of the application or the object that causes the error.")]
	string Source { get; set; }

	/// <summary>
	/// Gets the Exception instance that caused the current exception.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets the Exception instance that caused the current exception.")]
	Exception InnerException { get; }

	/// <summary>
	/// Gets the method that throws the current exception.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets the method that throws the current exception.")]
	System.Reflection.MethodBase TargetSite { get; }

	#endregion

	#region Public Methods

	/// <summary>
	/// Returns the Exception that is the root cause of one or more subsequent exceptions.
	/// </summary>
	[CanBeNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
	Exception GetBaseException();

	/// <summary>
	/// Sets the SerializationInfo with information about the exception.
	/// </summary>
	[Description("Sets the SerializationInfo with information about the exception.")]
	[VBScriptCompatible(false)]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(System.Runtime.Serialization.SerializationException))]
	void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

	#endregion

	#region Public Properties

	/// <summary>
	/// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
	/// </summary>
	[ElementsCanBeNull]
	[NotNull]
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
	Collections.ComTypes._Dictionary Data { get; }

	/// <summary>
	/// Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.
	/// </summary>
	// ReSharper disable once Annotations.ComOverride
	[Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
	int HResult { get; }

	#endregion
}
