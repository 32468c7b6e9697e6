using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
 
#pragma warning disable 1591

namespace BriviNex.BaseLib.Shell
{

#region ShellException class

/// <summary>
/// Represents the exception raised by this library.
/// </summary>
/// <remarks>
/// <para>
/// <b>ShellException</b> represents the exception raised by library methods whose result indicates failure.
/// </para>
/// </remarks>

[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ShellException : Exception
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ShellException"/> class with a default message.
	/// </summary>
	/// <remarks>
	/// <para>
	/// A default message provides textual description of the problem with probably no hint about possible resolution
	/// of the issue.
	/// </para>
	/// </remarks>

	public ShellException()
		: this(Resource1.ShellException_DefaultMessage)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ShellException"/> class with a specified error message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <remarks>
	/// <para>
	/// A message should provide textual description of the problem occurred and preferrably a hint about possible
	/// resolution of the issue as well. This hint can be either general (if it is independent of the situation in which
	/// the exception occurs), or can include specific situation-dependent information.
	/// </para>
	/// <para>
	/// The message should <i>never</i> contain information that would allow it elude localization, by using words like
	/// OPCDAAutomation, OPCXMLDA, etc.
	/// </para>
	/// </remarks>

	public ShellException([LocalizationRequired] [NotNull] string message) : base(Always.PassThroughNonNull(message, "message"))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ShellException"/> class with a specified error message and
	/// a reference to the inner exception that is the cause of this exception.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of the current exception.</param>
	/// <remarks>
	/// <para>
	/// A message should provide textual description of the problem occurred and preferrably a hint about possible
	/// resolution of the issue as well. This hint can be either general (if it is independent of the situation in which
	/// the exception occurs), or can include specific situation-dependent information.
	/// </para>
	/// <para>
	/// The message should <i>never</i> contain information that would allow it elude localization, by using words like
	/// OPCDAAutomation, OPCXMLDA, etc.
	/// </para>
	/// <para>
	/// The inner exception should be rethrown if the only purpose of the code in the catch clause is to add a prefix
	/// to the message of the original exception.
	/// </para>
	/// </remarks>

	public ShellException([LocalizationRequired] [NotNull] string message, [CanBeNull] Exception innerException)
		: base(Always.PassThroughNonNull(message, "message"), innerException)
	{
		// The message must not be null. The pass-through check in the base initializer runs before
		// this body, so a null message already fails there, before the base exception is built.
		// This line repeats the rule inside the body. The inner exception, by contrast, may be
		// null, in which case the exception simply has no recorded cause.
		Always.RequiresNotNull(message, "message");
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ShellException"/> class making use of <see cref="SerializationInfo"/>.
	/// </summary>
	/// <param name="info">
	/// The object that holds the serialized object data.
	/// </param>
	/// <param name="context">
	/// The contextual information about the source or destination.
	/// </param>

	protected ShellException([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, "info"), context)
	{
	}
	#endregion

	#region Methods

	/// <summary>
	/// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
	/// </summary>
	/// <param name="info">
	/// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
	/// </param>
	/// <param name="context">
	/// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
	/// </param>

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The serialization info must not be null. The check runs before the base call so that a
		// null argument is reported by this library's own precondition rather than from inside the
		// framework's exception serialization.
		Always.RequiresNotNull(info, "info");
		// The base call writes the standard exception state, such as the message and the inner
		// exception. This class declares no fields of its own, so nothing else is stored. A
		// derived type that adds state must write it after this call and read it back in its
		// protected serialization constructor, or that state is lost when the exception is
		// deserialized.
		base.GetObjectData(info, context);
	}
	#endregion
}
#endregion
}
