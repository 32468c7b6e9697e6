/*
 * Holds two settings objects, adaptable parameters and shared parameters, as replaceable
 * properties. Each property wraps a private field that starts at its type's Default value, so a
 * newly constructed instance has both values set without any setup call. Each setter runs a check
 * on the incoming value before storing it, and the attributes on both properties declare null
 * invalid with ArgumentNullException.
 */
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess.Internal;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EasyDAClientStaticDataBase
{
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(EasyDAAdaptableParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [PropertyBehavior(hasExtendedModify: true)]
    public EasyDAAdaptableParameters AdaptableParameters
    {
        get => _adaptableParameters;
        set
        {
            // The check runs before the assignment, so the field is written only after the check
            // returns.
            Always.RequiresNotNull(value);
            _adaptableParameters = value;
        }
    }

    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(EasyDASharedParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [PropertyBehavior(hasExtendedModify: true)]
    public EasyDASharedParameters SharedParameters
    {
        get => _sharedParameters;
        set
        {
            // Same check-then-store order as the adaptable parameters setter.
            Always.RequiresNotNull(value);
            _sharedParameters = value;
        }
    }

    /// <summary>
    /// Has no checks; the non-null rule is kept by the setters and field initializers.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyDAAdaptableParameters _adaptableParameters = EasyDAAdaptableParameters.Default;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyDASharedParameters _sharedParameters = EasyDASharedParameters.Default;
}
