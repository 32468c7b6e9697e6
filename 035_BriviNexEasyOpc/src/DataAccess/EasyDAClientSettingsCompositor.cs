using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess
{
/// <summary>
/// Compositor of the <b>IEasyDAClientSettings</b> interface.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyDAClientSettingsCompositor : InterfaceCompositorBase<IEasyDAClientSettings>, IEasyDAClientSettings
{
    #region Construction
    #endregion

    #region Delegating members
    #region IEasyDAClientSettings interface implementation

    /// <summary>
    /// Parameters affecting creation of OPC objects shared among all DAClient instances.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyDAInstanceParameters InstanceParameters
    {
        // Reads come from the first composed interface only, so First throws when none are
        // composed; the getters assume the setters kept all members equal.
        get { return this.Interfaces.First().InstanceParameters; }
        set
        {
            // Writes go to every composed interface in order; if one setter throws, the interfaces
            // before it already hold the new value.
            foreach (var @interface in this.Interfaces)
                @interface.InstanceParameters = value;
        }
    }

    /// <summary>
    /// Parameters affecting creation of OPC objects which are not shared among DAClient instances.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyDAAdaptableParameters IsolatedParameters
    {
        get { return this.Interfaces.First().IsolatedParameters; }
        set
        {
            foreach (var @interface in this.Interfaces)
                @interface.IsolatedParameters = value;
        }
    }

    /// <summary>
    /// Determines whether isolated mode is used.
    /// </summary>
    public bool Isolated
    {
        // Same rule as the other properties: read from the first interface, written to all of
        // them.
        get { return this.Interfaces.First().Isolated; }
        set
        {
            foreach (var @interface in this.Interfaces)
                @interface.Isolated = value;
        }
    }

    #endregion
    #endregion
}

}
