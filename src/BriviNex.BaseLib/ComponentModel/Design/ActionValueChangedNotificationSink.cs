using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
/// <summary>
/// A value-changed notification sink that passes each notification to an action.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class ActionValueChangedNotificationSink : IValueChangedNotificationSink
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ActionValueChangedNotificationSink"/> class.
    /// </summary>
    /// <param name="action">The action called with the value that has changed.</param>
    public ActionValueChangedNotificationSink([NotNull] Action<object> action)
    {
        Always.RequiresNotNull(action, nameof(action));
        _action = action;
    }

    /// <inheritdoc />
    public void OnValueChanged(object value)
    {
        Always.RequiresNotNull(value, nameof(value));
        _action(value);
    }

    [NotNull]
    private readonly Action<object> _action;
}
}
