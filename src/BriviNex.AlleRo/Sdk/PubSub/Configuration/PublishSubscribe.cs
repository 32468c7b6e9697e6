using System.ComponentModel;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// Client toolkit Publish-Subscribe main configuration object.
/// </summary>
/// <example title="Example: Configuration">
/// For details, see the description of the parent namespace <see cref="BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration"/>.
/// </example>
[CLSCompliant(false)]
[ComVisible(false)]
[DisplayName("Publish-Subscribe")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PublishSubscribe : PubSubComponent
{
    /// <summary>
    /// Unlike readers and writers, the top-level component has no data object, so its enabled state
    /// is held in this field. It starts false, matching the false passed to the base constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _enabled;

    //
    // Constructors
    //

    /// <summary>
    /// Creates a new instance of the component.
    /// </summary>
    public PublishSubscribe() : base(null, false)
    {
    }
    

    //
    // Protected methods - PubSubComponent implementation
    //
    
    /// <inheritdoc/>
    protected internal override bool GetEnabled()
    {
        // Reflects only the local field.
        return _enabled;
    }

    /// <inheritdoc/>
    protected internal override void SetEnabled(bool enabled)
    {
        // Only the local field changes; nothing here passes the state on to child objects.
        _enabled = enabled;
    }
}
