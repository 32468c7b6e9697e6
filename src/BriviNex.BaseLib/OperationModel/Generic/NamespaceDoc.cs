namespace BriviNex.BaseLib.OperationModel.Generic
{
    #region OperationModel.Generic Namespace

    /// <summary>
    /// The namespace providing generic classes of the operation model.
    /// </summary>
    /// <remarks>
    /// These virtualization classes and interfaces can provide a unified view to operations
    /// that have the same semantics but multiple underlying protocols.
    /// </remarks>
    internal class NamespaceDoc
    {
        // This is a non-public stub class, so that LightDoc can create documentation for the namespace.
    }
    #endregion
}
