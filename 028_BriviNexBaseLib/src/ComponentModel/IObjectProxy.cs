namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
///    An interface to access an underlying proxied object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IObjectProxy
{
    /// <summary>
    ///    The proxied object.
    /// </summary>
    /// <value>
    ///    The proxied object.
    /// </value>
    [JetBrains.Annotations.CanBeNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Proxied")]
    object ProxiedObject { get; }
}
