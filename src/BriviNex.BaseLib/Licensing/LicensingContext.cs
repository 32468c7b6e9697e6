using System;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// This class is used to inform license providers about the context in which the requested objects
/// will be used.
/// </summary>
/// <remarks>
/// This was created to support extensibility of licensing for our products, and ultimately for them
/// to support dynamic licensing. In the current .NET framework version, the licensing is static, a
/// new license provider is instantiated for each new LicenseManager.Validate() call. There is
/// an idea to use "ambient keys" in LicenseContexts for this, but it is unclear at the moment how
/// this would work without the framework enhancements.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class LicensingContext : Object2
{
	/// <summary>
	/// Context types, treated as an ordered set. The constructor rejects null items.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
	private readonly FunctionalList<Type> _contextTypes;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull]
	private readonly string _callerName;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Empty instance of license context.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.NotNull]
	public static readonly LicensingContext Empty = new LicensingContext();

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Simplest constructor, just creates a default instance of license context.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public LicensingContext()
		: this(FunctionalList.Empty<Type>(), string.Empty)
	{
	} // LicensingContext

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates an instance of LicensingContext.
	/// </summary>
	/// 
	/// <param name="contextTypes">
	/// List of context types. The list should be considered an ordered set. Not null, no items must
	/// be null. It is safe to pass an empty list; if there are null items, an exception is thrown.
	/// </param>
	/// <param name="callerName">
	/// The caller name (such as a name of a server that will use the results of the licensing).
	/// </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public LicensingContext([JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
		FunctionalList<Type> contextTypes, [JetBrains.Annotations.NotNull] string callerName)
	{
		// This rejects both a null list and a list that contains a null item, so every stored type
		// is non-null.
		Always.RequiresAllNotNull(contextTypes, nameof(contextTypes));
		Always.RequiresNotNull(callerName, nameof(callerName));

		// The list is stored as given, not copied. Instances expose it unchanged.
		_contextTypes = contextTypes;
		_callerName = callerName;
	} // LicensingContext

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Names of callers, such as IISPriority, OESPriority, etc.
	/// </summary>
	/// 
	/// <value>
	/// Name of license caller (e.g., name of OPC server that is going to use the licensed object or
	/// entire OPC server). Verification may depend on this.
	/// </value>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	public string CallerName => _callerName;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// List of context types. The list should be considered an ordered set. Not null, no items must
	/// be null.
	/// </summary>
	///
	/// <seealso cref="System.Type"/>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	public FunctionalList<Type> ContextTypes => _contextTypes;

	/// <summary>
	/// Equality is by value through Equals(object), so two contexts built separately with equal
	/// lists and caller names compare equal.
	/// </summary>
	public static bool operator ==([JetBrains.Annotations.CanBeNull] LicensingContext left,
		[JetBrains.Annotations.CanBeNull] LicensingContext right)
	{
		return Equals(left, right);
	} // operator ==

	public static bool operator !=([JetBrains.Annotations.CanBeNull] LicensingContext left,
		[JetBrains.Annotations.CanBeNull] LicensingContext right)
	{
		return !Equals(left, right);
	} // operator !=

	public override bool Equals(object obj)
	{
		// Exact type matching means a derived context is never equal to a base-class context, even
		// with the same contents.
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((LicensingContext) obj);
	} // Equals

	/// <summary>
	/// The hash uses only the type list and leaves out the caller name. Contexts that differ only
	/// by caller therefore collide, which is allowed because equal contexts still hash equally.
	/// </summary>
	public override int GetHashCode()
	{
		return _contextTypes.GetHashCode();
	} // GetHashCode

	[BriviNex.BaseLib.Testing.Invariant(BriviNex.BaseLib.Testing.InvariantAttribute.ClassInvariantCategoryName)]
	[JetBrains.Annotations.UsedImplicitly]
	private static void ClassInvariant()
	{
	} // ClassInvariant

	[BriviNex.BaseLib.Testing.Invariant(BriviNex.BaseLib.Testing.InvariantAttribute.ObjectInvariantCategoryName)]
	[JetBrains.Annotations.UsedImplicitly]
	private void ObjectInvariant()
	{
	} // ObjectInvariant

	protected bool Equals([JetBrains.Annotations.NotNull] LicensingContext other)
	{
		Always.RequiresNotNull(other, nameof(other));
		// Caller names are compared ordinally and case-sensitively.
		return _contextTypes.Equals(other._contextTypes) && (_callerName == other.CallerName);
	} // Equals
} // class LicensingContext

} // namespace BriviNex.BaseLib.Licensing
