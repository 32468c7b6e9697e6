using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{

/// <summary>
/// Provides editing capabilities for a value control user interface.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IValueControl
{
    /// <summary>
    /// Requests that the interactive user of the control can change the value.
    /// </summary>
    [Description("Requests that the interactive user of the control can change the value.")]
    [DisplayName("Request Read-Write")]
    bool RequestReadWrite
    {
        // Setting this expresses a request only; IsReadWrite reports whether the control actually
        // allows changing the value, so callers should read that rather than assume the request
        // was granted.
        get; set;
    }

    /// <summary>
    /// Requests that the interactive user of the control can change the type of the value.
    /// </summary>
    [Description("Requests that the interactive user of the control can change the type of the value.")]
    [DisplayName("Request Polymorphic")]
    bool RequestPolymorphic
    {
        // A request only; IsPolymorphic reports whether changing the value's type is actually
        // allowed.
        get; set;
    }

    /// <summary>
    /// Requests that the interactive user of the control can set the value to null.
    /// </summary>
    [Description("Requests that the interactive user of the control can set the value to null.")]
    [DisplayName("Request Nullable")]
    bool RequestNullable
    {
        // A request only; IsNullable reports whether a null value can actually be set by the user.
        get; set;
    }

    /// <summary>
    /// Determines whether the interactive user of the control can change the value.
    /// </summary>
    [Description("Determines whether the interactive user of the control can change the value.")]
    [DisplayName("Is Read-Write")]
    bool IsReadWrite
    {
        // Read-only outcome of RequestReadWrite; it can differ from the requested flag.
        get;
    }

    /// <summary>
    /// Determines whether the interactive user of the control can change the type of the value.
    /// </summary>
    [Description("Determines whether the interactive user of the control can change the type of the value.")]
    [DisplayName("Is Polymorphic")]
    bool IsPolymorphic
    {
        // Read-only outcome of RequestPolymorphic.
        get;
    }

    /// <summary>
    /// Determines whether the interactive user of the control can set the value to null.
    /// </summary>
    [Description("Determines whether the interactive user of the control can set the value to null.")]
    [DisplayName("Is Nullable")]
    bool IsNullable
    {
        // Read-only outcome of RequestNullable; when false, callers should not expect
        // GetControlValue to yield null from user edits.
        get;
    }

    /// <summary>
    /// The Id of the page that the control displays.
    /// </summary>
    [Description("The Id of the page that the control displays.")]
    [DisplayName("Page Id")]
    int PageId
    {
        // Read-only; the control decides which page it shows, callers cannot set it through this
        // interface.
        get;
    }

    /// <summary>
    /// Gets the value currently configured in the control.
    /// </summary>
    /// <returns>
    /// The value currently configured in the control.
    /// </returns>
    [CanBeNull]
    object GetControlValue();

    /// <summary>
    /// Configures the control for displaying the specified value.
    /// </summary>
    /// <param name="value">
    /// The value to configure the control for.
    /// </param>
    void SetControlValue([CanBeNull] object value);
}

}
