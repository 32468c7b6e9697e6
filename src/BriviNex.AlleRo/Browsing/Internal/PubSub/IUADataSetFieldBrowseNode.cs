namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="BriviNex.EasyOpc.UA.PubSub.UADataSetFieldDescriptor"/> object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUADataSetFieldBrowseNode
{
    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.OperationModel.UASubscribeDataSetArguments"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.OperationModel.UASubscribeDataSetArguments SubscribeDataSetArguments { get; }
    
    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.UADataSetFieldDescriptor"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.UADataSetFieldDescriptor DataSetFieldDescriptor { get; }
}
