namespace BriviNex.BaseLib.Configuration.Abstract.Internal;

/// <summary>
/// Marks a constructor of a configurable part (<see cref="IConfigurablePart"/>) that is created as a child part of
/// another configurable object.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor)]
internal sealed class ImplementsIConfigurableChildPartAttribute : Attribute
{
}
