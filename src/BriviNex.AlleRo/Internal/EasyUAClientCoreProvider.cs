/*
 * Supplies EasyUAClientCore objects through one lazily created provider, building each core from a
 * tuple of client selector, licensing context and alias provider. The selector's instance,
 * isolation and isolated parameters go into the object initializer, and the licensing context and
 * alias provider are set on the finished core.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Internal;

/// <summary>
/// A provider of <see cref="EasyUAClientCore"/> instances.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUAClientCoreProvider :
    ParameterizedObjectProvider<EasyUAClientCore, (EasyUAClientSelector, LicensingContext, IAliasProvider)>
{
    /// <summary>
    /// Private, so the Instance property is the only way to get a provider.
    /// </summary>
    private EasyUAClientCoreProvider()
    {
    }

    /// <summary>
    /// A default instance of the provider.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private static EasyUAClientCoreProvider _instance;

    /// <summary>
    /// A synchronization object.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly object Synchronize = new object();

    /// <summary>
    /// Default instance of the provider.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static EasyUAClientCoreProvider Instance
    {
        get
        {
            // The lock makes concurrent first calls create a single provider, and later calls
            // return the stored one.
            lock (Synchronize)
                return _instance ??= new EasyUAClientCoreProvider();
        }
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <inheritdoc/>
    protected override EasyUAClientCore CreateObject(
        (EasyUAClientSelector, LicensingContext, IAliasProvider) parameters)
    {
        // Declared outside the try so the catch can dispose a core that is only partly set up. It
        // stays null if the constructor or initializer throws.
        EasyUAClientCore result = null;

        try
        {
            result = new EasyUAClientCore
            {
                InstanceParameters = parameters.Item1.InstanceParameters,
                Isolated = parameters.Item1.Isolated,
                IsolatedParameters = parameters.Item1.IsolatedParameters
                };
            ((ILicensingContextHolder)result).Context = parameters.Item2;
            result.AliasProvider = parameters.Item3;
            return result;
        }
        catch (Exception)
        {
            // Disposes the partly configured core, if there is one, and then rethrows the original
            // exception.
            result?.Dispose();
            throw;
        }
    }
}
