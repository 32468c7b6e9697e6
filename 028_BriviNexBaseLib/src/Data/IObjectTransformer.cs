namespace BriviNex.BaseLib.Data;

/// <summary>
///    An interface for transforming objects and their types.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IObjectTransformerContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IObjectTransformer
{
    /// <summary>
    ///    Transforms an object back.
    /// </summary>
    /// <param name="obj">
    ///    Object to be transformed back.
    /// </param>
    /// <returns>
    ///    The transformed object.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [JetBrains.Annotations.NotNull]
    object TransformBackObject([JetBrains.Annotations.NotNull] object obj);

    /// <summary>
    ///    Transforms an object.
    /// </summary>
    /// <param name="obj">
    ///    Object to be transformed.
    /// </param>
    /// <returns>
    ///    The transformed object.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [JetBrains.Annotations.NotNull]
    object TransformObject([JetBrains.Annotations.NotNull] object obj);

    /// <summary>
    ///    Transforms object type back.
    /// </summary>
    /// <param name="type">
    ///    .NET type of an object to be transformed back.
    /// </param>
    /// <returns>
    ///    .NET type of the transformed object.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    System.Type TransformBackType([JetBrains.Annotations.NotNull] System.Type type);

    /// <summary>
    ///    Transforms object type.
    /// </summary>
    /// <param name="type">
    ///    .NET type of an object to be transformed.
    /// </param>
    /// <returns>
    ///    .NET type of the transformed object.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    System.Type TransformType([JetBrains.Annotations.NotNull] System.Type type);
}
