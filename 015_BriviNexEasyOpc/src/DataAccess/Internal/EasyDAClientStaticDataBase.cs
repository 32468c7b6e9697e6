/*
 * Gives an EasyDAClient and its derivatives two parameter objects, one adaptable and one shared,
 * that can be read and replaced as properties. Each property is backed by a private field that
 * starts with the type's Default value, so both properties return an object before any setter has
 * been called. Every setter passes the incoming value through Always.RequiresNotNull before
 * storing it.
 */
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.DataAccess.Internal;


/// <summary>
/// The class <see cref="EasyDAClientStaticDataBase"/> serves as a static data base
/// for the <see cref="EasyDAClient"/> itself as well as for its derivatives.
/// </summary>
///
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class EasyDAClientStaticDataBase
{
    // Behavioral properties
    [NotNull]
    [ValidValues(typeof(EasyDAAdaptableParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public EasyDAAdaptableParameters AdaptableParameters
    {
        get { return _adaptableParameters; }
        set
        {
            // The check runs before the assignment, so a rejected null never reaches the field and
            // the parameters set earlier stay in effect.
            Always.RequiresNotNull(value);
            _adaptableParameters = value;
        }
    }

    [NotNull]
    [ValidValues(typeof(EasyDASharedParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public EasyDASharedParameters SharedParameters
    {
        get { return _sharedParameters; }
        set
        {
            // Same rule as for AdaptableParameters: validation comes first, so the getter never
            // hands back a null that was passed in here.
            Always.RequiresNotNull(value);
            _sharedParameters = value;
        }
    }



    /// <summary>
    /// Starts with EasyDAAdaptableParameters.Default, so a freshly constructed instance already
    /// holds valid parameters.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyDAAdaptableParameters _adaptableParameters =
        EasyDAAdaptableParameters.Default;

    /// <summary>
    /// Starts with EasyDASharedParameters.Default, under the same rule as the adaptable field.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyDASharedParameters _sharedParameters =
        EasyDASharedParameters.Default;

    /// <summary>
    /// The body is empty, so it checks no condition on the two fields.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
} // class EasyDAClientStaticDataBase
