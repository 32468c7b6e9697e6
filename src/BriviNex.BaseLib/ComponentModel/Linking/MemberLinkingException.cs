namespace BriviNex.BaseLib.ComponentModel.Linking
{
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

#endregion

/// <summary>
///   This class (<c>MemberLinkingException</c>) holds information about an error related to the process of member linking,
///   e.g. with value targets or event sources.
/// </summary>

[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Indicates an error related to the process of member linking, e.g. with value targets or event sources.")]
[Designable]
[DisplayName("Member Linking Exception")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MemberLinkingException : Exception2
{
	/// <summary>Creates a new instance of the <see cref="MemberLinkingException"/> class with the default message.</summary>
	public MemberLinkingException() : this("An error occurred during member linking.")
	{
	}

	/// <summary>Creates a new instance of the <see cref="MemberLinkingException"/> class with the specified message.</summary>
	/// <param name="message">The exception message.</param>
	public MemberLinkingException([LocalizationRequired(true), NotNull] string message) : base(message.PassThroughNonNull(nameof(message)))
	{
	}


	/// <summary>
	///   Creates a new instance of the <see cref="MemberLinkingException"/> class with the specified message
	///   and inner exception.
	/// </summary>
	/// <param name="message">The exception message.</param>
	/// <param name="innerException">The inner exception.</param>
	public MemberLinkingException([LocalizationRequired(true), NotNull] string message, [CanBeNull] Exception innerException)
		: base(message.PassThroughNonNull(nameof(message)), innerException)
	{
		// This repeats the check already made by PassThroughNonNull in the base call.
		Always.RequiresNotNull(message, nameof(message));
	}

	#region Operators

	/// <summary>
	/// Equality is by value through Equals, not by reference, so two separately thrown exceptions
	/// with equal members compare equal.
	/// </summary>
	public static bool operator ==([CanBeNull] MemberLinkingException left, [CanBeNull] MemberLinkingException right)
	{
		return Equals(left, right);
	}

	public static bool operator !=([CanBeNull] MemberLinkingException left, [CanBeNull] MemberLinkingException right)
	{
		return ! Equals(left, right);
	}

	#endregion

	#region Construction (protected)

	/// <summary>
	///   Creates a new instance of the <see cref="MemberLinkingException"/> class with serialized data.
	///   This constructor is needed for the serialization.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
	/// <param name="context">The <see cref="StreamingContext"></see> that contains contextual information about the source or destination.</param>
	protected MemberLinkingException([NotNull] SerializationInfo info, StreamingContext context)
		: base(info.PassThroughNonNull(nameof(info)), context)
	{
	}

	#endregion

	#region Equatability

	/// <summary>Determines whether the specific <see cref="Object"/> is equal to the current <see cref="Object"/>.</summary>
	/// <param name="obj">The <see cref="System.Object" />.</param>
	[MustUseReturnValue]
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		// Demands the exact same runtime type, so a subclass instance never equals a base instance
		// even when their members match.
		if (obj.GetType() != GetType())
			return false;

		return Equals((MemberLinkingException) obj);
	}

	[MustUseReturnValue]
	public override int GetHashCode()
	{
		// Equals demands the exact same runtime type, so equal instances share this hash code.
		return GetType().GetHashCode();
	}

	#endregion

	/// <summary>Sets the <see cref="SerializationInfo" /> with information about the exception.</summary>
	/// <param name="info">The <see cref="SerializationInfo" />.</param>
	/// <param name="context">The <see cref="StreamingContext" />. </param>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// Base (important!)
		base.GetObjectData(info, context);
	}

	/// <summary>
	/// Member-wise comparison is left to ExceptionUtilities.MembersEqual. The argument must not be
	/// null; the public Equals rules out null before calling here.
	/// </summary>
	protected bool Equals([NotNull] MemberLinkingException other)
	{
		Always.RequiresNotNull(other, nameof(other));

		return ExceptionUtilities.MembersEqual(other, this);
	}
}
}
