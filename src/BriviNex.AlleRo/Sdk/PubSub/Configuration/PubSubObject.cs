using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// PubSub object.
/// </summary>
/// <typeparam name="TData">The type of the PubSub object data.</typeparam>
[PublicAPI]
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class PubSubObject<TData>
    : PubSubComponent
    where TData : class
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubObject{TData}"/> class.
    /// </summary>
    /// <param name="parent">The parent of the PubSub object.</param>
    /// <param name="data">The data of the PubSub object.</param>
    /// <param name="enabled">A value indicating whether the PubSub object is enabled.</param>
    protected PubSubObject([CanBeNull] PubSubComponent parent, [NotNull] TData data, bool enabled)
        : base(parent, enabled)
    {
        // Data is checked only after the base constructor has already created the status.
        Always.RequiresNotNull(data, nameof(data));
        // Data is shared, not copied: the add and remove methods change this same object.
        this.Data = data;
    }

    // ----------------
    // User state
    // ----------------

    /// <summary>
    /// A user state variable that can be used to associate user state with this object.
    /// </summary>
    [CanBeNull]
    public object State { get; set; }

    /// <summary>
    /// Gets the PubSub object data.
    /// </summary>
    [NotNull]
    public TData Data { get; }
}
