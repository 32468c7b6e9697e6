using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Design
{
/// <summary>
///     Encapsulates parameters controlling configuration and appearance of the date/time editor with time.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DateTimeWithTimeEditorParameters : Parameters
{
	/// <summary>
	///     The value of the <see cref="Style"/> property by default.
	/// </summary>
	public const DateTimeWithTimeEditorStyle DefaultStyle = DateTimeWithTimeEditorStyle.MonthCalendarWithTime;
	
	/// <summary>
	///     Gets or sets a value indicating which predefined style of the editor to use.
	/// </summary>
	[PropertyBehavior(true)]
	public DateTimeWithTimeEditorStyle Style { get; set; } = DateTimeWithTimeEditorStyle.MonthCalendarWithTime;

	/// <summary>
	///     Initializes a new instance of the <see cref="DateTimeWithTimeEditorParameters"/> class.
	/// </summary>
	public DateTimeWithTimeEditorParameters()
	{
	}

	/// <summary>
	///     Initializes a new instance of the <see cref="DateTimeWithTimeEditorParameters"/> class as a deep
	///     copy of the parameter provided.
	/// </summary>
	/// <param name="dateTimeWithTimeEditorParameters">
	///     A source for the new object.
	/// </param>
	public DateTimeWithTimeEditorParameters([NotNull] DateTimeWithTimeEditorParameters dateTimeWithTimeEditorParameters)
		: base(Always.PassThroughNonNull(dateTimeWithTimeEditorParameters, nameof(dateTimeWithTimeEditorParameters)))
	{
		// Style is the only property copied here; base-class state is copied by the base
		// constructor.
		Always.RequiresNotNull(dateTimeWithTimeEditorParameters, nameof(dateTimeWithTimeEditorParameters));

		Style = dateTimeWithTimeEditorParameters.Style;
	}

	/// <summary>
	///     Gets a new instance with default parameter values.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static DateTimeWithTimeEditorParameters Default
	{
		// Returns a new instance on each read, so changes to one do not leak into others.
		get { return new DateTimeWithTimeEditorParameters(); }
	}

	/// <summary>
	///     Returns a value indicating whether this instance is equal to a specified object.
	/// </summary>
	/// <param name="obj">
	///     An object to compare with this instance.
	/// </param>
	/// <returns>
	///     <b>true</b> if <i>obj</i> is equal to this instance; otherwise, <b>false</b>.
	/// </returns>
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact type match is required, so a subclass instance never equals a base instance.
		if (obj.GetType() != GetType())
			return false;
		return Equals((DateTimeWithTimeEditorParameters)obj);
	}

	/// <summary>
	///     Returns the hash code for this instance.
	/// </summary>
	/// <returns>
	///     A 32-bit signed integer that is the hash code for this instance.
	/// </returns>
	public override int GetHashCode()
	{
		// Must stay consistent with Equals: any property compared there has to feed into the hash
		// too.
		return (base.GetHashCode()*397) ^ // Base class members
			Style.GetHashCode() ^
			0;
	}

	/// <summary>
	///     Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	///     A new object that is a copy of this instance.
	/// </returns>
	public override object Clone()
	{
		// Cloning goes through the copy constructor, so it copies exactly what that constructor
		// copies.
		return DeepClone();
	}

	/// <summary>
	///     Determines whether parameters are equal to another parameters.
	/// </summary>
	/// <param name="other">
	///     The parameters to compare with the current parameters.
	/// </param>
	/// <returns>
	///     <b>true</b> if the specified parameters is equal to the current parameters;
	///     otherwise, <b>false</b>.
	/// </returns>
	protected bool Equals([NotNull] DateTimeWithTimeEditorParameters other)
	{
		Always.RequiresNotNull(other, nameof(other));
		// Style is boxed and compared with object.Equals, which for an enum compares the
		// underlying values.
		return base.Equals(other) && // Base class members
			Equals(Style, other.Style);
	}

	/// <summary>
	///     Creates a new object that is a copy of the current parameters.
	/// </summary>
	/// <returns>
	///     A new object that is a copy of the parameters.
	/// </returns>
	[NotNull]
	private DateTimeWithTimeEditorParameters DeepClone()
	{
		// Delegates to the copy constructor so cloning and copying cannot diverge.
		return new DateTimeWithTimeEditorParameters(this);
	}
}
}
