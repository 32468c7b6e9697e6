using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Aliasing;

namespace BriviNex.EasyOpc.UA.PubSub.Internal;

/// <summary>
/// Provides default instances of the <see cref="EasyUASubscriberCore"/> object.
/// </summary>
/// <remarks>
/// This class follows the singleton design principle.
/// </remarks>
/// <completionlist cref="EasyUASubscriberCoreProvider"/>
[ComVisible(false), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUASubscriberCoreProvider :
    ParameterizedObjectProvider<EasyUASubscriberCore, (EasyUASubscriberSelector, LicensingContext, IAliasProvider)>
{
    [UsedImplicitly]
    private static void ClassInvariant() { }

    /// <summary>
    /// The singleton instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    public static EasyUASubscriberCoreProvider Instance
    {
        get
        {
            // The lock keeps concurrent first calls from each creating their own provider.
            lock (Synchronize)
            {
                return _instance ??= new EasyUASubscriberCoreProvider();
            }
        }
    }

    /// <summary>
    /// Synchronizes access to this class and to the <see cref="_instance"/> variable.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private static readonly object Synchronize = new();

    /// <summary>
    /// Cached <see cref="Instance"/> value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
    private static EasyUASubscriberCoreProvider _instance;

    private EasyUASubscriberCoreProvider()
    {
    }

    /// <inheritdoc />
    protected override EasyUASubscriberCore CreateObject(
        (EasyUASubscriberSelector, LicensingContext, IAliasProvider) parameters)
    {
        // Declared outside the try so the catch block can dispose a partly configured instance.
        EasyUASubscriberCore protoInstance = null;
        try
        {
            var (subscriberSelector, licensingContext, aliasProvider) = parameters;

            // Settings from the selector are applied in the initializer, and the context and alias
            // provider after construction; any failure disposes the new instance before the
            // exception is rethrown.
            protoInstance = new EasyUASubscriberCore
            {
                InstanceParameters = subscriberSelector.InstanceParameters,
                Isolated = subscriberSelector.Isolated,
                IsolatedParameters = subscriberSelector.IsolatedParameters,
            };
            protoInstance.Context = licensingContext;
            protoInstance.AliasProvider = aliasProvider;

            return protoInstance;
        }
        catch (Exception)
        {
            protoInstance?.Dispose();
            throw;
        }
    }
}
