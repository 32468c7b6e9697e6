using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	/// <summary>
	/// Exceptions arising from OPC-UA (Unified Architecture) operations.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Exceptions arising from OPC-UA (Unified Architecture) operations.")]
	[Guid("E19D2275-9541-41D0-8259-F2BEAA38E730")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Definition)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationException))]
	public interface _UAException
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[CanBeNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		System.Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member, so scripts that print the exception object
			// get this string.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string Message
		{
			// This mirrors Exception.Message for COM clients that cannot reach the .NET base
			// class.
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			// This may be null when the exception was never thrown, so no call stack was captured.
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			// The setter exists because Exception.HelpLink is writable, and the interface keeps
			// the same shape for COM clients.
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			// The setter accepts null.
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			// This is writable to match Exception.Source. It may be null.
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			// The setter accepts null.
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			// This is null when no inner exception was supplied. GetBaseException follows this
			// chain down to its root.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			// This may be null when the method that threw cannot be determined.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[SecurityCritical]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
		[VBScriptCompatible(false)]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		/// The code of the error, if available.
		/// </summary>
		int ErrorCode
		{
			// This is an integer error code exposed through the dual interface. When the text says
			// "if available", it means no meaningful code may be present.
			[Description("The code of the error, if available.")]
			get;
		}
	}
}
