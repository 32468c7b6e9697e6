using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
///<summary>
/// The size factor of a user interface element (e.g. a control, a form, or a dialog).
///</summary>
[ComVisible(false)]
[Description("The size factor of a user interface element (e.g. a control, a form, or a dialog).")]
public static class SizeFactors
{
	///<summary>
	/// A paired list of names and values for each member.
	///</summary>
#pragma warning disable CA2104 // "Warning		CA2104	'SizeFactors.NamedValues' is a read-only mutable reference type. Either type 'SizeFactors' should not behave like a constant or make the type close over all its mutable references."
	[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
#pragma warning restore CA2104
	[NotNull]
	public static readonly PropertyNamedValues NamedValues = new PropertyNamedValues(typeof(SizeFactors));

	///<summary>
	/// A normal size.
	///</summary>
	[Description("A normal size.")]
	public static SizeF Normal
	{
		// A new SizeF is built on each get, so callers cannot change the shared factors.
		get { return new SizeF(1f, 1f); }
	}

	///<summary>
	/// A small size.
	///</summary>
	[Description("A small size.")]
	public static SizeF Small
	{
		// Scales each side by 1/sqrt(2), about 0.7071, so the area is half of Normal; Small then
		// Large returns to Normal.
		get { return new SizeF(1f/(float)Math.Sqrt(2.0), 1f/(float)Math.Sqrt(2.0)); }
	}

	///<summary>
	/// A large size.
	///</summary>
	[Description("A large size.")]
	public static SizeF Large
	{
		// Scales each side by sqrt(2), about 1.4142, doubling the area; ExtraLarge at 2 per side
		// gives four times the area.
		get { return new SizeF((float)(Math.Sqrt(2.0)), (float)(Math.Sqrt(2.0))); }
	}

	///<summary>
	/// A extra-large size.
	///</summary>
	[Description("A extra-large size.")]
	public static SizeF ExtraLarge
	{
		get { return new SizeF(2f, 2f); }
	}
}
}
