namespace BriviNex.BaseLib.Graphs;

/// <summary>
///    Supports a simple, forward-only iteration of the elements of a tree.
/// </summary>
/// <seealso cref="System.Collections.Generic.IEnumerator{T}"/>
[System.Runtime.InteropServices.ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Traversor")]
public interface ITreeTraversor<T> : System.Collections.Generic.IEnumerator<T>, System.IDisposable
{

    /// <summary>
    ///    Gets the child traversor.
    /// </summary>
    /// <returns>
    ///    The child traversor.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Traversor")]
    ITreeTraversor<T> GetChildTraversor();
}
