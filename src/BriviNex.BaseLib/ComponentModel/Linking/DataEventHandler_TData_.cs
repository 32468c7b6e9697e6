namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
///    Represents the method that will handle an event when the event provides data.
/// </summary>
/// <typeparam name="TData">
///    Data type of the event.
/// </typeparam>
/// <param name="sender">
///    The source of the event.
/// </param>
/// <param name="e">
///    A generic <see cref="DataEventArgs{TData}"/> that contains the event data.
/// </param>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
public delegate void DataEventHandler<TData>(
    [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] DataEventArgs<TData> e);
