/*
 * Holds two parameter objects for an AE client: adaptable parameters and shared parameters. Each
 * backing field starts from its type's Default instance. Each can be replaced only through a
 * property setter that throws ArgumentNullException on null. A rejected assignment leaves the
 * previous object in place. Apart from these checks, the class carries no behavior of its own.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{

/// <summary>
/// Static data of the OPC-AE client. Base class.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EasyAEClientStaticDataBase
{
    // AdaptableParameters property
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
    private EasyAEAdaptableParameters _adaptableParameters = EasyAEAdaptableParameters.Default;
    /// <summary>
    /// Parameters that can be changed after the <see cref="IEasyAEClient"/>
    /// interface is created.
    /// </summary>
    /// <exception cref="ArgumentNullException"/>
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(EasyAEAdaptableParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public EasyAEAdaptableParameters AdaptableParameters
    {
        get { return _adaptableParameters; }
        set
        {
            // The check runs before the field is written, so a null assignment throws and the
            // current adaptable parameters stay unchanged.
            Always.RequiresNotNull(value, nameof(value));
            _adaptableParameters = value;
        }
    }

    // SharedParameters property
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
    private EasyAESharedParameters _sharedParameters = EasyAESharedParameters.Default;
    /// <summary>
    /// Shared parameters.
    /// </summary>
    /// <exception cref="ArgumentNullException"/>
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(EasyAESharedParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public EasyAESharedParameters SharedParameters
    {
        get { return _sharedParameters; }
        set
        {
            // Same rule as AdaptableParameters: null throws before the write, keeping the existing
            // shared parameters.
            Always.RequiresNotNull(value, nameof(value));
            _sharedParameters = value;
        }
    }

    #region Internal

    /// <summary>
    /// UsedImplicitly tells JetBrains analysis that this method is reached without a direct call;
    /// its body checks nothing.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion Internal
}

}
