using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading.Utilities;

#region Public Classes

/// <summary>
/// Thread factory.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ThreadFactory
{
    #region Auxiliary methods

    /// <summary>
    /// Private so that Instance is the only instance.
    /// </summary>
    private ThreadFactory()
    {
    }
    #endregion

    #region Public properties

    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Singleton instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly ThreadFactory Instance = new();

    #endregion

    #region Public methods

    /// <summary>
    /// Creates a new thread with the specified thread procedure.
    /// </summary>
    /// <param name="parameterizedThreadStart"></param>
    [NotNull]
    public Thread Create([NotNull] ParameterizedThreadStart parameterizedThreadStart)
    {
        Always.RequiresNotNull(parameterizedThreadStart);

        // The choice between a protected and a plain thread is read from StaticEnvironment.Protect
        // on every call, so changing it affects only threads created afterwards.
        return
            StaticEnvironment.Protect ?
            ThreadUtilities.CreateProtected(parameterizedThreadStart) :
            new Thread(parameterizedThreadStart);
    }

    /// <summary>
    /// Creates a new thread with the specified thread procedure.
    /// </summary>
    /// <param name="threadStart"></param>
    [NotNull]
    public Thread Create([NotNull] ThreadStart threadStart)
    {
        Always.RequiresNotNull(threadStart);

        // Same rule as the parameterized overload. The thread is created but not started.
        return
            StaticEnvironment.Protect ?
            ThreadUtilities.CreateProtected(threadStart) :
            new Thread(threadStart);
    }
    #endregion
}

#endregion
