using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Graphs;

/// <summary>
/// A position in a browseable tree of nodes.
/// </summary>
/// <remarks>
/// The difference between <see cref="BrowseTreePosition"/> and <see cref="Info"/> is that the former keeps track
/// of whether expanding succeeded or failed, and provides a parent which can be followed to navigate to the root of the tree.
/// </remarks>
[Description("A position in a browseable tree of nodes.")]
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
public abstract class BrowseTreePosition : Info
{
	/// <summary>
	/// Creates a new instance of the <see cref="BrowseTreePosition"/> class.
	/// </summary>
	protected BrowseTreePosition([NotNull] BrowseTreePosition browseTreePosition)
		: this(Always.PassThroughNonNull(browseTreePosition, nameof(browseTreePosition)).ParentPosition,
			Always.PassThroughNonNull(browseTreePosition, nameof(browseTreePosition)).BrowseException)
	{
	}

	/// <summary>
	/// Creates a new instance of the <see cref="BrowseTreePosition"/> class.
	/// </summary>
	protected BrowseTreePosition([CanBeNull] BrowseTreePosition parentPosition, [CanBeNull] Exception browseException)
	{
		// A null exception means browsing succeeded; see BrowseSucceeded.
		BrowseException = browseException;
		ParentPosition = parentPosition;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BrowseTreePosition"/> class, providing serialization info and streaming context.
	/// </summary>
	protected BrowseTreePosition([NotNull] System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// https://docs.microsoft.com/en-us/dotnet/standard/serialization/binaryformatter-security-guide#specifying-safe-types
		BrowseException = info.GetObject<Exception>(nameof(BrowseException));
		// Keys are written by GetObjectData with matching literal names; renaming a property
		// breaks round trips unless both sides change.
		ParentPosition = info.GetObject<BrowseTreePosition>(nameof(ParentPosition));
	}

	/// <summary>
	/// Determines whether two specified instances of <see cref="BrowseTreePosition"/> are equal.
	/// </summary>
	/// <param name="left">A <see cref="BrowseTreePosition"/> to test for equality.</param>
	/// <param name="right">A <see cref="BrowseTreePosition"/> to test for equality.</param>
	/// <returns>
	/// The value of <c>left.Equals(right)</c>.
	/// </returns>
	public static bool operator ==([CanBeNull] BrowseTreePosition left, [CanBeNull] BrowseTreePosition right)
	{
		// Static object.Equals handles null on either side before reaching the virtual override.
		return Equals(left, right);
	}

	/// <summary>
	/// Determines whether two specified objects of <see cref="BrowseTreePosition"/> class are not equal.
	/// </summary>
	/// <param name="left">A <see cref="BrowseTreePosition"/> to test for inequality.</param>
	/// <param name="right">A <see cref="BrowseTreePosition"/> to test for inequality.</param>
	/// <returns>
	/// The value of <c>!left.Equals(right)</c>.
	/// </returns>
	public static bool operator !=([CanBeNull] BrowseTreePosition left, [CanBeNull] BrowseTreePosition right)
	{
		return !Equals(left, right);
	}

	// Properties

	/// <summary>
	/// Gets the exception encountered during browsing.
	/// </summary>
	[ColumnDisplay(RefinementRank = 10)]
	[System.ComponentModel.DataAnnotations.Display(ShortName = "Browse Exception", AutoGenerateField = false, Order = 203)]
	[Description("Gets the exception encountered during browsing.")]
	[DisplayName("Browse Exception")]
	[PropertyBehavior(valueLimiting: true)]
	[CanBeNull]
	[DefaultValue((string) null)]
	public Exception BrowseException { get; set; }

	/// <summary>
	/// Determines whether browsing was successful.
	/// </summary>
	[ColumnDisplay(MaximumWidth = 9, RefinementRank = 2)]
	[System.ComponentModel.DataAnnotations.Display(ShortName = "Browse Succeeded", AutoGenerateField = true, Order = 202)]
	[Description("Determines whether browsing was successful.")]
	[DisplayName("Browse Succeeded")]
	[DefaultValue(true)]
	public bool BrowseSucceeded
	{
		get { return BrowseException == null; }
	}

	/// <summary>
	/// Determines the level of this object inside a tree.
	/// </summary>
	/// <remarks>
	/// The level should be zero for root nodes and may be negative, indicating belonging to a collateral tree.
	/// </remarks>
	[ColumnDisplay(RefinementRank = 90)]
	[System.ComponentModel.DataAnnotations.Display(ShortName = "Level", AutoGenerateField = false, Order = 201)]
	[Description("Determines the level of this object inside a tree.")]
	[DisplayName("Level")]
	[DefaultValue(0)]
	public int Level
	{
		get
		{
			// Counts parent links, so a root is 0; the cost grows with depth and the walk never
			// ends if parents form a cycle.
			var result = 0;
			var p = ParentPosition;
			while (p != null)
			{
				result++;
				p = p.ParentPosition;
			}
			return result;
		}
	}

	// Note: This property shall *not* necessarily return true if Level equals zero and vice versa.
	/// <summary>
	/// Determines whether this object represents a root of the tree.
	/// </summary>
	[Category("Classification")]
	[ColumnDisplay(MaximumWidth = 5, RefinementRank = 90)]
	[System.ComponentModel.DataAnnotations.Display(ShortName = "Is Tree Root", AutoGenerateField = false, Order = 203)]
	[Description("Determines whether this object represents a root of the tree.")]
	[System.ComponentModel.Browsable(false)]
	[DisplayName("Is Tree Root")]
	[DefaultValue(true)]
	public bool IsTreeRoot
	{
		// Equal to Level == 0 as coded, though derived types are not bound by it.
		get { return ParentPosition == null; }
	}

	/// <summary>
	/// Gets the parent object in the tree.
	/// </summary>
	[ColumnDisplay(RefinementRank = 90)]
	[System.ComponentModel.DataAnnotations.Display(ShortName = "Parent Position", AutoGenerateField = false, Order = 1)]
	[Description("Gets the parent object in the tree.")]
	[DisplayName("Parent Position")]
	[CanBeNull]
	[DefaultValue((string) null)]
	public BrowseTreePosition ParentPosition { get; protected set; }

	/// <summary>
	/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
	/// </summary>
	/// <returns>
	/// true if the specified <see cref="object"/> is equal to the current
	/// <see cref="object"/>; otherwise, false.
	/// </returns>
	/// <param name="obj">The <see cref="object"/> to compare with the current
	/// <see cref="object"/>.
	/// </param>
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact type match is required, so a derived position never equals a base one, keeping
		// equality symmetric.
		if (obj.GetType() != GetType())
			return false;
		return Equals((BrowseTreePosition) obj);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>
	/// A 32-bit signed integer that is the hash code for this instance.
	/// </returns>
	public override int GetHashCode()
	{
		unchecked
		{
			var hashCode = base.GetHashCode();
			// 397 is an odd multiplier mixing the fields; unchecked lets overflow wrap rather than
			// throw.
			hashCode = (hashCode*397) ^ (BrowseException != null ? BrowseException.GetHashCode() : 0);
			// Hashing the parent recurses up to the root, so cost scales with depth.
			hashCode = (hashCode*397) ^ (ParentPosition != null ? ParentPosition.GetHashCode() : 0);
			return hashCode;
		}
	}

	/// <summary>
	/// Gets the object data.
	/// </summary>
	/// <param name="info">The info.</param>
	/// <param name="context">The context.</param>
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("BrowseException", BrowseException);
		info.AddValue("ParentPosition", ParentPosition);
	}

	// Methods

	/// <summary>
	/// Determines whether the specified <see cref="BrowseTreePosition"/> is equal to the current <see cref="BrowseTreePosition"/>.
	/// </summary>
	/// <param name="other">The <see cref="BrowseTreePosition"/> to compare with the current <see cref="BrowseTreePosition"/>.</param>
	/// <returns>
	/// true if the specified <see cref="BrowseTreePosition"/> is equal to the current
	/// <see cref="BrowseTreePosition"/>; otherwise, false.
	/// </returns>
	protected bool Equals([NotNull] BrowseTreePosition other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// Parent comparison recurses, so two positions are equal only if their whole ancestor
		// chains are equal.
		return
			base.Equals(other) &&
			Equals(BrowseException, other.BrowseException) &&
			Equals(ParentPosition, other.ParentPosition);
	}
}
