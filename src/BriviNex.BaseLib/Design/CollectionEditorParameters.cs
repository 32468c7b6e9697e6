using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Design
{
/// <summary>
///     Encapsulates parameters controlling configuration and appearance of the collection editor.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CollectionEditorParameters : Parameters
{
	/// <summary>
	///     Gets or sets a value that indicates whether the changes can be canceled, as opposed to accepted.
	/// </summary>
	[PropertyBehavior(true)]
	public bool CanCancel { get; set; } = true;

	/// <summary>
	///     Gets or sets the name of the <see cref="SizeFactor"/> parameter, e.g. <c>Normal</c>.
	/// </summary>
	/// <value>Name of the size factor ID.</value>
	[CanBeNull]
	[PropertyBehavior(true)]
	public string SizeFactorName { get; set; } = "Normal";

	/// <summary>
	///     Gets or sets a value indicating whether the collection implementing the <see cref="System.Collections.IList"/> interface
	///     supports adding and removing items.
	/// </summary>
	[PropertyBehavior(true)]
	public bool SupportAddRemove { get; set; } = true;

	/// <summary>
	///     Gets or sets a value indicating whether the collection supports at least one method or property
	///     allowing ordering; e.g., <c>MoveUp</c>, <c>MoveDown</c> or <c>Reorder</c> or similar.
	/// </summary>
	[PropertyBehavior(true)]
	public bool SupportOrdering { get; set; } = true;

	/// <summary>
	///     Gets or sets a value that indicates whether the property name should be part of the help on the property grid.
	///     The default is <c>true</c>.
	/// </summary>
	[PropertyBehavior(true)]
	public bool ShowPropertyNameInHelp { get; set; } = true;

	/// <summary>
	///     Initializes a new instance of the <see cref="CollectionEditorParameters"/> class.
	/// </summary>
	public CollectionEditorParameters()
	{
	}

	/// <summary>
	///     Initializes a new instance of the <see cref="CollectionEditorParameters"/> class as a deep
	///     copy of the parameter provided.
	/// </summary>
	/// <param name="collectionEditorParameters">
	///     A source for the new object.
	/// </param>
	public CollectionEditorParameters([NotNull] CollectionEditorParameters collectionEditorParameters)
		: base(Always.PassThroughNonNull(collectionEditorParameters, nameof(collectionEditorParameters)))
	{
		// Copies every property; the base constructor copies the base-class state. A new property must be
		// added here, in Equals and in GetHashCode, or copies and comparisons will drift apart.
		Always.RequiresNotNull(collectionEditorParameters, nameof(collectionEditorParameters));

		AttemptToClone = collectionEditorParameters.AttemptToClone;
		BatchInitialize = collectionEditorParameters.BatchInitialize;
		CanCancel = collectionEditorParameters.CanCancel;
		MembersLabel = collectionEditorParameters.MembersLabel;
		ShowEventsTab = collectionEditorParameters.ShowEventsTab;
		SizeFactorName = collectionEditorParameters.SizeFactorName;
		SupportAddRemove = collectionEditorParameters.SupportAddRemove;
		SupportOrdering = collectionEditorParameters.SupportOrdering;
		ShowPropertyNameInHelp = collectionEditorParameters.ShowPropertyNameInHelp;
		Title = collectionEditorParameters.Title;
	}

	/// <summary>
	///     Gets a new instance with default parameter values.
	/// </summary>
	/// <value>The default.</value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static CollectionEditorParameters Default
	{
		// Returns a new instance on each read, so callers can change it without affecting other
		// users of Default.
		get { return new CollectionEditorParameters(); }
	}

	/// <summary>
	///     Gets or sets a value indicating whether the item should be duplicated first, copying it
	///     using its <see cref="ICloneable"/> interface, and the new item edited afterwards.
	/// </summary>
	/// <value><c>true</c> if this instance is supported; otherwise, <c>false</c>.</value>
	[PropertyBehavior(true)]
	public bool AttemptToClone { get; set; }

	/// <summary>
	///     Gets or sets a value indicating whether the items are initialized in a single batch operation
	///     (<see cref="System.ComponentModel.ISupportInitialize"/>).
	/// </summary>
	/// <value>
	///     <c>true</c> if the items are initialized in a single batch operation; otherwise, <c>false</c>.
	/// </value>
	[PropertyBehavior(true)]
	public bool BatchInitialize { get; set; }

	/// <summary>
	///     Gets or sets the label for the grid representing the items within the collection.
	/// </summary>
	/// <value>The label.</value>
	[CanBeNull]
	[PropertyBehavior(true)]
	public string MembersLabel { get; set; }

	/// <summary>
	///     Gets or sets a value indicating whether the editor should show the events tab.
	/// </summary>
	/// <value><c>true</c> if the events tab should be shown; otherwise, <c>false</c>.</value>
	[PropertyBehavior(true)]
	public bool ShowEventsTab { get; set; }

	/// <summary>
	///     Gets the size factor given the size factor name.
	/// </summary>
	/// <value>The size factor.</value>
	public SizeF SizeFactor
	{
		get
		{
			// Null or unknown names fall back to Normal, so SizeFactor is always defined.
			return SizeFactors.Find(SizeFactorName ?? string.Empty, out var sizeFactor)
				? sizeFactor : SizeFactors.Normal;
		}
	}

	/// <summary>
	///     Gets or sets the title.
	/// </summary>
	/// <value>The title.</value>
	[CanBeNull]
	[PropertyBehavior(true)]
	public string Title { get; set; }

	/// <summary>
	///     Determines whether the specified <see cref="object"/> is equal to the current
	///     <see cref="object"/>.
	/// </summary>
	/// <returns>
	///     <b>true</b> if the specified <see cref="object"/> is equal to the current
	///     <see cref="object"/>; otherwise, <b>false</b>.
	/// </returns>
	/// <param name="obj">
	///     The <see cref="object"/> to compare with the current <see cref="object"/>.
	/// </param>
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact type match is required, so a subclass instance never equals a base instance
		// even when all fields match.
		if (obj.GetType() != GetType())
			return false;
		return Equals((CollectionEditorParameters)obj);
	}

	/// <summary>
	///     Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>
	///     A hash code for the current <see cref="object"/>.
	/// </returns>
	public override int GetHashCode()
	{
		// Values that are equal under Equals give the same hash; null strings contribute 0.
		// Because XOR folds the boolean hashes together, two flags that are both true cancel out,
		// which raises collisions but does not affect correctness.
		return (base.GetHashCode() * 397) ^ // Base class members
			AttemptToClone.GetHashCode() ^
			BatchInitialize.GetHashCode() ^
			CanCancel.GetHashCode() ^
			ShowEventsTab.GetHashCode() ^
			SupportAddRemove.GetHashCode() ^
			SupportOrdering.GetHashCode() ^
			ShowPropertyNameInHelp.GetHashCode() ^
			(MembersLabel?.GetHashCode() ?? 0) ^
			(SizeFactorName?.GetHashCode() ?? 0) ^
			(Title?.GetHashCode() ?? 0) ^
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
		// Cloning goes through the copy constructor, so it copies exactly the set of properties
		// listed there.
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
	protected bool Equals([NotNull] CollectionEditorParameters other)
	{
		Always.RequiresNotNull(other, nameof(other));
		// string.Equals is ordinal and treats two nulls as equal.
		return base.Equals(other) && // Base class members
			AttemptToClone == other.AttemptToClone &&
			BatchInitialize == other.BatchInitialize &&
			CanCancel == other.CanCancel &&
			ShowEventsTab == other.ShowEventsTab &&
			SupportAddRemove == other.SupportAddRemove &&
			SupportOrdering == other.SupportOrdering &&
			ShowPropertyNameInHelp == other.ShowPropertyNameInHelp &&
			string.Equals(MembersLabel, other.MembersLabel) &&
			string.Equals(SizeFactorName, other.SizeFactorName) &&
			string.Equals(Title, other.Title);
	}

	/// <summary>
	///     Creates a new object that is a copy of the current parameters.
	/// </summary>
	/// <returns>
	///     A new object that is a copy of the parameters.
	/// </returns>
	[NotNull]
	private CollectionEditorParameters DeepClone()
	{
		return new CollectionEditorParameters(this);
	}
}
}
