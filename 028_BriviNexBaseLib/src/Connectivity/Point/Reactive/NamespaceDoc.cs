#pragma warning disable 1584,1711,1572,1573,1580 // XML comment warnings: "Type parameter ... has no matching typeparam tag"
namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
	/// <summary>
	/// Contains reactive (<see cref="System.IObservable{T}"/>) helper classes.
	/// </summary>
	/// 
	// This class is required only for the documentation purposes,
	// in order to provide namespace-level documentation.
	class NamespaceDoc
	{
	}
}
#pragma warning restore 1584,1711,1572,1573,1580
