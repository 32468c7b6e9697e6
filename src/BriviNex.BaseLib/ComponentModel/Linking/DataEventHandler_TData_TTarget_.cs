namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
///    Represents the method that will handle an event when the event provides data.
/// </summary>
/// <typeparam name="TData">
///    Data type of the event.
/// </typeparam>
/// <typeparam name="TTarget">
///    Type with attached events of the event.
/// </typeparam>
/// <param name="sender">
///    The source of the event.
/// </param>
/// <param name="e">
///    A generic <see cref="Linking.DataEventArgs{TData,TTarget}"/> that contains the event data.
/// </param>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
public delegate void DataEventHandler<TData, TTarget>(
    [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] DataEventArgs<TData, TTarget> e)
    where TTarget : class;
