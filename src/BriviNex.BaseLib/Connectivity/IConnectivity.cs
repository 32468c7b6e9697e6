namespace BriviNex.BaseLib.Connectivity;

/// <summary>
/// A connectivity: an object that gives access to data through the services it provides (such as
/// point services), obtained with <see cref="IServiceProvider.GetService"/>.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IConnectivity : IServiceProvider
{
}
