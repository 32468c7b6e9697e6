/*
 * Carries a batch of binding exceptions to event handlers. The constructor copies the given
 * sequence into a Collection, and the invariant keeps that collection non-null. The
 * ShouldSerialize method lets designer serialization skip the collection when it is empty.
 */
namespace BriviNex.BaseLib.LiveBinding;

/// <summary>Binding errors event arguments.</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning disable IDE0079 // Remove unnecessary suppression
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore IDE0079 // Remove unnecessary suppression
public class BindingErrorsEventArgs : EventArgs
{
	/// <summary>Constructor.</summary>
	/// <contract>
	/// <requires name="bindingExceptions" evaluate="true">bindingExceptions != null</requires>
	/// </contract>
	public BindingErrorsEventArgs([NotNull] IEnumerable<BindingException> bindingExceptions)
	{
		ContractUtils.RequiresNotNull(bindingExceptions, nameof(bindingExceptions));
		// The sequence is enumerated once into a new List, so later changes to the caller's source
		// do not show here. An empty sequence yields an empty collection.
		BindingExceptions = new Collection<BindingException>(new List<BindingException>(bindingExceptions));
	}

	/// <summary>Binding exceptions.</summary>
	[Description("The binding exceptions being reported.")]
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
	public Collection<BindingException> BindingExceptions { get; private set; }

	/// <summary>Object invariant.</summary>
	[ContractInvariantMethod]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(BindingExceptions != null);
	}

	/// <summary>
	/// Component-model serialization finds this method by name through the ShouldSerialize pattern.
	/// It returns false when there are zero exceptions, so nothing is written for the property.
	/// </summary>
	private bool ShouldSerializeBindingExceptions()
	{
		return BindingExceptions.Count > 0;
	}
}
