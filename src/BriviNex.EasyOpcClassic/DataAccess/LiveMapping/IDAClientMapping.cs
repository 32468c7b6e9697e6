using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
// ReSharper restore CheckNamespace

/// <summary>
/// Generic DA client-side mapping functionality.
/// </summary>
/// <remarks>
/// <para>
/// Client-side mapping dynamically modifies the functions of one object using the functions of another object.
/// </para>
/// </remarks>
[ComVisible(false)]
[ContractClass(typeof(IDAClientMappingContract))]
public interface IDAClientMapping
{
    /// <summary>
    /// Gets data from a data access node and applies it to the current node.
    /// </summary>
    /// <param name="clientOperationContext">Client operation context.</param>
    /// <seealso cref="DataAccessClient.GetNodeValue(DANodeArguments)"/>
    /// <seealso cref="DataAccessClient.GetNodeValue(DANodeArguments,bool)"/>
    /// <seealso cref="DataAccessClient.GetNodeValue(DAReadNodeArguments)"/>
    /// <seealso cref="DataAccessClient.GetNodeValue(DAReadNodeArguments,bool)"/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Get")]
    void Get([NotNull] DAClientOperationContext clientOperationContext);

    /// <summary>
    /// Reads the value, timestamp and quality (DAVtq) of the data access node.
    /// The DAVtq is then applied to the current node.
    /// </summary>
    /// <param name="clientOperationContext">Client operation context.</param>
    /// <seealso cref="DataAccessClient.ReadNodeVtq(DAReadNodeArguments)"/>
    /// <seealso cref="DataAccessClient.TryReadNodeVtq(DAReadNodeArguments)"/>
    void Read([NotNull] DAClientOperationContext clientOperationContext);

    /// <summary>
    /// Subscribes to the specified node.
    /// </summary>
    /// <param name="clientOperationContext">Client operation context.</param>
    /// <param name="active">Value indicating whether the subscription should be active.</param>
    /// <seealso cref="DataAccessClient.SubscribeNodeChanges(DANodeArguments,bool)"/>
    /// <seealso cref="DataAccessClient.SubscribeNode(DANodeArguments,bool)"/>
    void Subscribe([NotNull] DAClientOperationContext clientOperationContext, bool active);

    /// <summary>
    /// Writes value to a data access node.
    /// </summary>
    /// <param name="clientOperationContext">Client operation context.</param>
    /// <seealso cref="DataAccessClient.WriteNodeValue(DANodeValueArguments)"/>
    /// <seealso cref="DataAccessClient.TryWriteNodeValue(DANodeValueArguments)"/>
    void Write([NotNull] DAClientOperationContext clientOperationContext);
}

}
