using System;
using System.Diagnostics.CodeAnalysis;
using Interop = System.Runtime.InteropServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Comparison;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Globalization;
using BriviNex.EasyOpc.UA;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{
	/// <summary>
	/// Indicates an error in the string form of the OPC-UA browse path.
	/// </summary>
	[ComVisible(true)]
	[Description("Indicates an error in the string form of the OPC-UA browse path.")]
	[Guid("80ED3B9B-F034-49B0-AEFD-039A632D1CEA")]
	[InterfaceKind(ComInterfaceKind.InterfaceIsIDispatch)]
	[MembersFrom(typeof(Interop._Exception))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[CLSCompliant(false)]
	[ContractClass(typeof(_UABrowsePathFormatExceptionContract))]
	public interface _UABrowsePathFormatException
	{
		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// Dispatch id zero makes this the default member, so COM clients that read the object
			// as a value get this string.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			// This can be null when the method that threw is not known to the runtime.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string Message
		{
			// Message can be null, so a COM caller that shows it directly must handle a missing
			// value.
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			// The stack trace is null until the exception has been thrown.
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			// Callers may change the help link after the exception is created; it stays null until
			// one is set.
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			// Callers may change the source after the exception is created, and it may be null.
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			set;
		}

		/// <summary>
		/// Gets the System.Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			// This is null when this exception was not caused by another one.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the System.Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CanBeNull]
		Exception GetBaseException();

		/// <summary>
		/// Sets the System.Runtime.Serialization.SerializationInfo with information about the exception.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
		[SecurityCritical]
		[VBScriptCompatible(false)]
		void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

		/// <summary>
		/// The error cause.
		/// </summary>
		[NotNull]
		StringParsingError FormatError
		{
			// The parsing error is never null, so callers can read its details without checking
			// first.
			[Description("The error cause.")]
			get;
		}

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		[CanBeNull]
		Type GetType();
	}
}
