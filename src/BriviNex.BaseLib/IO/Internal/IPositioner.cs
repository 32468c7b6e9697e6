using System.IO;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.IO.Internal;

/// <summary>
/// A protocol of an object that has position.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IPositioner
{
	/// <summary>
	/// Gets the position.
	/// </summary>
	[Throws(typeof(IOException))]
	long GetPosition();

	/// <summary>
	/// Sets the position.
	/// </summary>
	[Throws(typeof(IOException))]
	void SetPosition(long position);
}
