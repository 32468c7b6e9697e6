namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
///    Represents the method that will handle an event when the event provides data.
/// </summary>
/// <param name="sender">
///    The source of the event.
/// </param>
/// <param name="e">
///    <see cref="DataEventArgs"/> that contains the event data.
/// </param>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
public delegate void DataEventHandler(
    [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] DataEventArgs e);
