/*
 * Event data naming the PointBinding whose point is not supported. The constructor rejects null
 * and stores the binding in a property with a private setter, and the invariant states that the
 * property stays non-null.
 */
namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Provides data for the <see cref="PointBindingService.PointNotSupported"/> event.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning disable IDE0079 // Remove unnecessary suppression
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore IDE0079 // Remove unnecessary suppression
public sealed class PointNotSupportedEventArgs : EventArgs
{
	/// <summary>Constructs an instance encapsulating given point binding.</summary>
	/// <contract>
	/// <requires name="pointBinding" evaluate="true">pointBinding != null</requires>
	/// </contract>
	public PointNotSupportedEventArgs([NotNull] PointBinding pointBinding)
	{
		ContractUtils.RequiresNotNull(pointBinding, nameof(pointBinding));
		// The binding is stored as given, so handlers see the same PointBinding instance the
		// raiser passed.
		PointBinding = pointBinding;
	}

	/// <summary>Point binding.</summary>
	[Description("The point binding whose point is not supported.")]
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	public PointBinding PointBinding { get; private set; }

	/// <summary>Object invariant.</summary>
	[ContractInvariantMethod]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// The private setter is only assigned in the constructor, after its null check, so this
		// invariant holds for the object's lifetime.
		Contract.Invariant(PointBinding != null);
	}
}
