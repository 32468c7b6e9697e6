namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;

/// <summary>
/// Provides functionality to display presentation of nodes provided by the <see cref="BriviNex.EasyOpc.AlarmsAndEvents.Browsing.ComTypes"/> COM namespace in a
/// generic Browse User Interface.
/// </summary>
/// <remarks>
/// This namespace is not accessible from .NET programs.
/// All the functionality offered by the classes in this namespace is presently included in the Forms editions of our products.
/// </remarks>
// ReSharper disable once ClassNeverInstantiated.Global
class NamespaceDoc
{
}
