// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized.
[Designable(false)]
internal class OnDemandFileProvider2 : Object2, IFileProvider2
{
    #region Private state

    /// <summary>
    /// Holds the inner provider created on first use. Lazy&lt;T&gt; built from a factory alone uses
    /// ExecutionAndPublication mode, so the factory runs at most once across threads, and an
    /// exception it throws is cached and rethrown on every later access.
    /// </summary>
    [NotNull]
    private readonly Lazy<IFileProvider2> _lazyFileProvider;

    #endregion

    #region Constructors and destructor

    public OnDemandFileProvider2([NotNull] Func<IFileProvider2> fileProviderFactory)
    {
        // The factory is only stored here, not called.
        this._lazyFileProvider = new(fileProviderFactory);
    }

    #endregion

    #region Object2 overrides

    public override string ToString()
    {
        string innerToString;

        // IsValueCreated is checked so that ToString never triggers creation. Before first use it
        // gives "{?(OnDemand)}"; after first use it gives "{" + inner.ToString() + "}".
        if (this._lazyFileProvider.IsValueCreated)
        {
            innerToString = this.FileProvider.ToString();
        }
        else
        {
            innerToString = "?(OnDemand)";
        }

        return "{" + innerToString + "}";
    }

    #endregion

    #region Private properties

    [NotNull]
    internal IFileProvider2 FileProvider
    {
        // The first access runs the factory, and every later access returns that same instance.
        get { return this._lazyFileProvider.Value; }
    }

    #endregion

    #region Implementation of interfaces

    // IFileProvider2

    [ThrowsNothing]
    [NotNull]
    public IFileInfo GetFileInfo([CanBeNull] string subpath)
    {
        // Every member goes through FileProvider, so the first call of any kind creates the inner
        // provider.
        return this.FileProvider.GetFileInfo(subpath);
    }

    [ThrowsNothing]
    [NotNull]
    public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
    {
        return this.FileProvider.GetDirectoryContents(subpath);
    }

    [ThrowsNothing]
    [NotNull]
    public IChangeToken Watch([CanBeNull] string filter)
    {
        return this.FileProvider.Watch(filter);
    }

    /// <summary>
    /// Like the IFileProvider members, this first forces creation of the inner provider, then
    /// delegates to it.
    /// </summary>
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        return this.FileProvider.GetDirectoryContents2(subpath);
    }

    /// <summary>
    /// The first call, from any member, creates the inner provider; later calls reuse it.
    /// </summary>
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        return this.FileProvider.GetFileInfo2(subpath);
    }

    #endregion
}
