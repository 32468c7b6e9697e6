/*
 * Empty abstract base type, hidden from COM, for subclasses to extend.
 */
namespace BriviNex.EasyOpc.UA;

[System.Runtime.InteropServices.ComVisible(false)]
public abstract class UAEncodable
{
    /// <summary>
    /// Protected, so only derived classes can construct it.
    /// </summary>
    protected UAEncodable()
    {
    }
}
