namespace BriviNex.BaseLib.ComponentModel.Linking;

/// <summary>
/// Contains event data of <typeparamref name="TData" /> (type parameter) type for
/// Object-typed target of <typeparamref name="TTarget" /> (type parameter) type.
/// </summary>
/// <typeparam name="TData">Specifies the type of event data.</typeparam>
/// <typeparam name="TTarget">Specifies the type of the target object.
/// The type must be a reference type.</typeparam>
[ComVisible(false)]
[DisplayName("Target Data Event Arguments")]
[Description("Contains event data of TData (type parameter) type for target object of TTarget (type parameter) type.")]
public class TargetDataEventArgs<TData, TTarget>: TargetDataEventArgs<TData>
    where TTarget : class
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TargetDataEventArgs{TData,TTarget}" /> class.
    /// </summary>
    /// <param name="data">The data associated with the event.</param>
    /// <param name="targetObject">The target object of the linking.</param>
    public TargetDataEventArgs(TData? data, TTarget? targetObject)
        : base(data, targetObject)
    {
    }

    /// <summary>
    /// The target object of the linking.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    public new TTarget? TargetObject
    {
        // The constructor takes only a TTarget, so this cast holds unless the base target was set
        // to another type; null passes through unchanged.
        get { return (TTarget?)base.TargetObject; }
    }
}
