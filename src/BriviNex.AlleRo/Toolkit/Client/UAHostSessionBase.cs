using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Class UAHostSessionBase.
/// </summary>
internal class UAHostSessionBase
{
    /// <summary>
    /// The field for HostParameters.
    /// </summary>
    [NotNull]
    private UAHostParameters _hostParameters;

    /// <summary>
    /// The field for ClientEngine.
    /// </summary>
    [CanBeNull]
    private UAClientEngine _uaClientEngine;

    /// <summary>
    /// Initializes a new instance of the <see cref="UAHostSessionBase" /> class.
    /// </summary>
    /// <param name="host">A computer name to access, or <c>localhost</c> for the local computer.</param>
    public UAHostSessionBase([NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))] string host)
    {
        // Host must be set first because CreateHostParameters is virtual, and an override may read
        // it.
        Host = host;
        // A virtual call in a constructor runs before the constructor body of any derived class,
        // so an override must not rely on derived fields.
        _hostParameters = CreateHostParameters();
    }

    /// <summary>
    /// Gets the BaseLib UA client engine.
    /// </summary>
    /// <value>The <see cref="UAClientEngine" /> object.</value>
    [CanBeNull]
    public UAClientEngine ClientEngine
    {
        [Pure] get => _uaClientEngine;
        // The client engine may be null and is not checked here, so it must be set before any
        // discovery call, since those calls use it directly.
        set => _uaClientEngine = value;
    }

    /// <summary>
    /// Gets a computer name to access, or <c>localhost</c> for the local computer.
    /// </summary>
    /// <value>A computer name to access, or <c>localhost</c> for the local computer.</value>
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))]
    public string Host { get; }

    /// <summary>
    /// Gets or sets additional parameters for host access.
    /// </summary>
    /// <value>Additional parameters for host access.</value>
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [NotNull]
    public UAHostParameters HostParameters
    {
        get => _hostParameters;
        // Null is rejected, so HostParameters is never null after construction.
        set => _hostParameters = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Creates the host parameters.
    /// </summary>
    /// <returns>UAHostParameters.</returns>
    [NotNull]
    protected virtual UAHostParameters CreateHostParameters()
    {
        // By default every session shares UAHostParameters.Default rather than getting its own
        // copy.
        return UAHostParameters.Default;
    }

    /// <summary>
    /// Object invariant method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
