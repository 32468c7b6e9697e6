/*
 * Holds one licensing context and shares it with every contained context holder. Setting Context
 * stores the value and pushes it to the holders already added, while AfterAdd hands the current
 * value to each holder added later, so holders get the same context whether they join before or
 * after a change.
 */
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Just a compositor capable of holding other ILicensingContextHolder objects, with convenient
/// property setters.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class LicensingContextHolderCompositor : InterfaceCompositorBase<ILicensingContextHolder>, ILicensingContextHolder
{
	/// <summary>
	/// Begins as a new empty context, so a holder added before any set still receives a non-null
	/// context.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[JetBrains.Annotations.NotNull]
	private LicensingContext _context = new LicensingContext();

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets or sets the context.
	/// </summary>
	///
	/// <value>
	/// The context.
	/// </value>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	public LicensingContext Context
	{
		get { return _context; }
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			// Stored before the loop so that holders added afterwards through AfterAdd receive
			// this same instance.
			_context = value;
			foreach (ILicensingContextHolder contextHolder in Interfaces)
				contextHolder.Context = _context;
		}
	} // Context

	protected override void AfterAdd(ILicensingContextHolder service)
	{
		Always.RequiresNotNull(service, nameof(service));
		base.AfterAdd(service);
		// A holder added after the last set would otherwise keep its own context; this brings it
		// in line with the others.
		service.Context = _context;
	} // AfterAdd

	[BriviNex.BaseLib.Testing.Invariant(BriviNex.BaseLib.Testing.InvariantAttribute.ObjectInvariantCategoryName)]
	[JetBrains.Annotations.UsedImplicitly]
	private void ObjectInvariant()
	{
	} // ObjectInvariant
} // class LicensingContextHolderCompositor

} // namespace BriviNex.BaseLib.Licensing
