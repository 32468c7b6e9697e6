using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Provides no parallelism. All actions are performed serially, one after another.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NoParallelism : IParallelism
{
    #region Public Fields

    /// <summary>
    /// The singleton instance of this class.
    /// </summary>
    [NotNull]
    public static readonly NoParallelism Instance = new NoParallelism();

    #endregion // Public Fields

    #region Public Methods

    /// <summary>
    /// Performs a sequence of actions serially, one after another.
    /// </summary>
    /// <param name="actions">
    /// A sequence of actions.
    /// </param>
    public void Perform(IEnumerable<Action> actions)
    {
        Always.RequiresNotNull(actions);

        IList<Exception>? exceptions = null!;
        // A failing action does not stop the rest; all run in order before the exceptions are
        // raised.
        foreach (var action in actions)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                exceptions ??= new List<Exception>();
                exceptions.Add(exception);
            }
        }
        // Check exceptions.
        if (exceptions != null)
        {
            // Reached only when at least one action threw; with no actions nothing is raised.
            ExceptionUtilities.CheckExceptions(exceptions);
        }
    }

    /// <summary>
    /// Always throws an exception.
    /// </summary>
    public TResult Result<TResult>([NotNull] IAsyncResult asyncResult)
    {
        Always.RequiresNotNull(asyncResult);

        // No asynchronous operations exist in this class, so there is never a result to return.
        throw new NotImplementedException().SetErrorId("BriviNex.{73BFA955}");
    }

    /// <summary>
    /// Always throws an exception.
    /// </summary>
    public IAsyncResult Start(Action action, AsyncCallback? callback)
    {
        Always.RequiresNotNull(action);

        throw new NotImplementedException().SetErrorId("BriviNex.{B78F6FED}");
    }

    /// <summary>
    /// Always throws an exception.
    /// </summary>
    public IAsyncResult Start<TResult>(Func<TResult> func, AsyncCallback? callback)
    {
        Always.RequiresNotNull(func);

        throw new NotImplementedException().SetErrorId("BriviNex.{CDAE8FD8}");
    }

    /// <summary>
    /// Always throws an exception.
    /// </summary>
    public void Wait(IAsyncResult asyncResult)
    {
        Always.RequiresNotNull(asyncResult);

        throw new NotImplementedException().SetErrorId("BriviNex.{6714782D}");
    }
    #endregion // Public Methods
}
