/*
 * Presents a single root value as a one-item forest level whose children come from the given
 * forest traverser. The position moves from -1 (before the root) to 0 (on the root) to 1 (past the
 * end). Current and GetChildTraverser are valid only at position 0 and throw otherwise.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

internal class RootNodeForestTraverser<T> : IForestTraverser<T>
{
    [CanBeNull]
    private readonly T _rootNode;

    [CanBeNull]
    private readonly IForestTraverser<T> _forestTraverser;

    private int _position = -1;

    public RootNodeForestTraverser([CanBeNull] T rootNode, [CanBeNull] IForestTraverser<T> forestTraverser)
    {
        this._forestTraverser = forestTraverser;
        this._rootNode = rootNode;
    }

    #region IForestTraverser interface implementation
    IForestTraverser IForestTraverser.GetChildTraverser()
    {
        return GetChildTraverser();
    }

    public IForestTraverser<T> GetChildTraverser()
    {
        // Every call returns the same inner traverser instance, not a new one, and null means the
        // root has no children.
        if (this._position != 0)
            throw new InvalidOperationException().SetErrorId("BriviNex.{ED5CDE03}");
        return this._forestTraverser;
    }

    public void Dispose()
    {
        // The inner traverser is optional, since a root without children has none.
        this._forestTraverser?.Dispose();
    }

    public bool MoveNext()
    {
        // The position stops at 1, so repeated calls after the end keep returning false.
        if (this._position >= (1))  // Length of virtual collection: root node + child traverser
            return false;

        this._position++;
        return this._position == 0;
    }

    public void Reset()
    {
        this._position = -1;
    }

    public T Current
    {
        get
        {
            if (this._position != 0)
                throw new InvalidOperationException().SetErrorId("BriviNex.{54EA85A2}");
            return this._rootNode;
        }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }
    #endregion
}
