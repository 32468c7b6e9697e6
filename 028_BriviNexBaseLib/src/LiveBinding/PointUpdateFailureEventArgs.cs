namespace BriviNex.BaseLib.LiveBinding;

/// <summary>Provides data for the <see cref="PointBindingService.PointUpdateFailure"/> event.</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning disable IDE0079 // Remove unnecessary suppression
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore IDE0079 // Remove unnecessary suppression
public sealed class PointUpdateFailureEventArgs : FailureEventArgs
{
	/// <summary>Constructs an instance encapsulating given exception and point binding.</summary>
	/// <contract>
	/// <requires name="exception" evaluate="true">exception != null</requires>
	/// <requires name="pointBinding" evaluate="true">pointBinding != null</requires>
	/// </contract>
	public PointUpdateFailureEventArgs([NotNull] Exception exception, [NotNull] PointBinding pointBinding) : base(exception)
	{
		// The base constructor receives the exception before this check runs, so any null handling
		// in the base class happens first.
		ContractUtils.RequiresNotNull(exception, nameof(exception));
		// Both arguments are required. A null in either one rejects the call.
		ContractUtils.RequiresNotNull(pointBinding, nameof(pointBinding));
		PointBinding = pointBinding;
	}

	/// <summary>Point binding.</summary>
	[Description("The point binding for which the update has failed.")]
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	public PointBinding PointBinding { get; private set; }

	/// <summary>Object invariant.</summary>
	[ContractInvariantMethod]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Code Contracts checks this after every public member, so PointBinding must never be
		// null.
		Contract.Invariant(PointBinding != null);
	}
}
