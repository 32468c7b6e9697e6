using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Design
{

/// <summary>
/// Provides an interface to be implemented by interested notification sinks.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IValueChangedNotificationSink
{
    /// <summary>
    /// An event being notified.
    /// </summary>
    void OnValueChanged([NotNull] object value);
}
}
