using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// Provides access to settings for <see cref="IEasyDAClient"/> objects.
/// </summary>
[ComVisible(false)]
[Description("Provides access to settings for IEasyDAClient objects.")]
[InterfaceCompositor(typeof(EasyDAClientSettingsCompositor))]
[ServiceContract(Namespace="http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess", SessionMode=SessionMode.Required)]
public interface IEasyDAClientSettings
{
    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    EasyDAInstanceParameters InstanceParameters { [OperationContract] get; [OperationContract] set; }


    /// <summary>
    /// Contains parameters that influence the behavior of the component when it is isolated.
    /// </summary>
    [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    EasyDAAdaptableParameters IsolatedParameters { [OperationContract] get; [OperationContract] set; }

    /// <summary>
    /// Specifies that you wish that the <see cref="EasyDAClient"/> object instance works with an "isolated" connection to the OPC server,
    /// i.e. one that is not shared with other instances.
    /// </summary>
    [Description("Specifies that you wish that the EasyDAClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
    bool Isolated { [OperationContract] get; [OperationContract] set; }
}

#pragma warning restore CS1591
}
