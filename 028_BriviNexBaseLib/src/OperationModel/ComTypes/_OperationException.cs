using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// <summary>
	/// Exceptions arising from performing operations.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Exceptions arising from performing operations.")]
	[Guid("33B3C6E9-784C-41DA-BDCF-A05A45CA274E")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[MembersFrom(typeof(_Exception))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _OperationException
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		[CanBeNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">
		/// The object to compare with the current object.
		/// </param>
		/// <returns>
		/// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
		/// </returns>
		[Description("Determines whether the specified object is equal to the current object.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns>
		/// A hash code for the current object.
		/// </returns>
		/// <seealso cref="M:System.object.GetHashCode"/>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the <see cref="T:System.Type"/> of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes DisplayString the default member that COM sees. This interface is
			// dual, so it is reachable through both vtable and late-bound calls.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		/// <remarks>
		/// If the localizable resource is available, it will be returned when a language-dependent
		/// compatible runtime exists (.NET 4 and higher); otherwise, only English version will be
		/// available.
		/// </remarks>
		[CanBeNull]
		string Message
		{
			// Message may be localized, but only when the runtime provides language-dependent
			// resources. Otherwise only English text is available.
			[Description("Gets a message that describes the current exception.")]
			get;
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			// StackTrace can be null, for example for an exception that was created but never
			// thrown.
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			// HelpLink and Source are the only writable members. Everything else on the exception
			// is read-only through this interface.
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			// The value is stored as given. The interface does not check whether it is a
			// well-formed link.
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			// Source names the application or object that caused the error. Script clients may set
			// it before passing the exception on.
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			// Assigning null is allowed, since the property is marked CanBeNull.
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			// Walk InnerException repeatedly to get the chain of causes. GetBaseException returns
			// the first exception in that chain.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		MethodBase TargetSite
		{
			// TargetSite exposes a MethodBase object. Script clients may be able to do little with
			// it beyond reading it.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		/// <returns>
		/// The first exception thrown in a chain of exceptions.
		/// </returns>
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		/// <param name="info">
		/// The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized
		/// Object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual
		/// information about the source or destination.
		/// </param>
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
			// ErrorCode is read-only on the exception. The code may not be available, so callers
			// should not read a meaning into any particular value.
			[Description("The code of the error, if available.")]
			get;
		}
	}
}
