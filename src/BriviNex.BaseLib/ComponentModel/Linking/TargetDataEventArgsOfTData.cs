namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// Contains event data of <typeparamref name="TData" /> (type parameter) type for
/// Object-typed target object.
/// </summary>
/// <typeparam name="TData">Specifies the type of event data.</typeparam>
[ComVisible(false)]
[DisplayName("Target Data Event Arguments")]
[Description("Contains event data of TData (type parameter) type for Object-typed target object.")]
public class TargetDataEventArgs<TData>: TargetDataEventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TargetDataEventArgs{TData}"/> class.
    /// </summary>
    /// <param name="data">The data associated with the event.</param>
    /// <param name="targetObject">The target object of the linking.</param>
    public TargetDataEventArgs(TData? data, object? targetObject)
        : base(data, targetObject)
    {
    }

    /// <summary>
    /// The data associated with the event.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    public new TData? Data
    {
        get
        {
            // Reads the untyped data from the base class, which the constructor filled from a
            // TData value.
            object? data = base.Data;
            // A null data yields default(TData), so for a value type TData a missing value reads
            // as zero or false rather than throwing.
            if (data == null)
                return default;
            // The cast can only fail if the base data was replaced with a value of another type,
            // because the constructor accepts only TData.
            return (TData)data;
        }
    }
}
