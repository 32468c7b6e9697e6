using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Diagnostics.Health;

/// <summary>
/// An interface to be implemented by a component with self-diagnostic capabilities.
/// </summary>
[ComVisible(false)]
[InterfaceCompositor(typeof(ComponentHealthCompositor))]
[ExceptionContractAnnotation(true)]
public interface IComponentHealth
{
	/// <summary>
	/// Perform a test of internal health.
	/// </summary>
	[Throws(typeof(Exception))]
	void TestHealth();
}
