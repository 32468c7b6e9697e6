namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
///    An interface to access an object type proxy.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IObjectTypeProxy
{
    /// <summary>
    ///    The proxied object type.
    /// </summary>
    /// <value>
    ///    The proxied object type.
    /// </value>
    [JetBrains.Annotations.CanBeNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Proxied")]
    System.Type ProxiedObjectType { get; }
}
