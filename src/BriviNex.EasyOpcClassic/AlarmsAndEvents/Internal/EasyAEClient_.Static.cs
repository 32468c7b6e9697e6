/*
 * Holds two replaceable parameter objects, adaptable and shared, each kept in a private field that
 * starts at its type's Default instance. Each property's setter checks the new value for null
 * before storing it, and the getter returns the stored reference as it is.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// Common class for <see cref="EasyAEClient"/> providing the static properties.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EasyAEClientStaticDataBase
{
    /// <summary>
    /// DO NOT DOCUMENT.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(typeof(EasyAEAdaptableParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public EasyAEAdaptableParameters AdaptableParameters
    {
        get => _adaptableParameters;
        set
        {
            // The check runs before the assignment, so a rejected null throws and leaves the
            // current parameters in place.
            Always.RequiresNotNull(value);
            _adaptableParameters = value;
        }
    }

    /// <summary>
    /// DO NOT DOCUMENT.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(typeof(EasyAESharedParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public EasyAESharedParameters SharedParameters
    {
        get => _sharedParameters;
        set
        {
            // Same rule as the adaptable setter: validate first, then replace, so a failed call
            // changes nothing.
            Always.RequiresNotNull(value);
            _sharedParameters = value;
        }
    }


    /// <summary>
    /// Marked as used implicitly, so nothing in this class calls it; its body checks no rule on the
    /// two fields.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #region Private fields

    /// <summary>
    /// Hidden from the debugger; the value is seen through AdaptableParameters instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyAEAdaptableParameters _adaptableParameters = EasyAEAdaptableParameters.Default;

    /// <summary>
    /// Hidden from the debugger like the field above; the value is seen through SharedParameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyAESharedParameters _sharedParameters = EasyAESharedParameters.Default;

    #endregion Private fields
}
