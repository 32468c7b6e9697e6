namespace BriviNex.BaseLib.Deployment.Application;

/// <summary>
/// Contains algorithms for controlling the life cycle of a .NET application domain.
/// </summary>
// ReSharper disable once UnusedType.Global
// ReSharper disable once ClassNeverInstantiated.Global
class NamespaceDoc
{
}
