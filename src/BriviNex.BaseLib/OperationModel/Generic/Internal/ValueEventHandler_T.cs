namespace BriviNex.BaseLib.OperationModel.Generic.Internal
{

/// <summary>
/// Represents a method that will handle the event that occurs after a value is obtained.
/// </summary>
/// <param name="sender">The object that originates the event.</param>
/// <param name="e">The event data.</param>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
    public delegate  void  ValueEventHandler<T>([global::JetBrains.Annotations.NotNull] object  sender, [global::JetBrains.Annotations.NotNull] BriviNex.BaseLib.OperationModel.Generic.Internal.ValueEventArgs<T>  e);
}
