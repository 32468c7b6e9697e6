namespace BriviNex.BaseLib;

/// <summary>
/// Represents the method that will handle an event that carries data of <typeparamref name="TData" /> type.
/// </summary>
/// <typeparam name="TData">Specifies the type of event data.</typeparam>
/// <param name="sender">The source of the event.</param>
/// <param name="e">The event data.</param>
[CLSCompliant(false)]
[ComVisible(false)]
public delegate void DataEventHandler<TData>([NotNull] object sender, [NotNull] DataEventArgs<TData> e);
