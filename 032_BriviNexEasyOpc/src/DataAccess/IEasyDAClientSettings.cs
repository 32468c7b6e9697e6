using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ServiceModel.FaultContracts;
using BriviNex.EasyOpc.DataAccess.Engine;
using System.Diagnostics.Contracts;
using System.ServiceModel;
using BriviNex.BaseLib.Composition;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Provides access to settings for <see cref="EasyDAClient"/> objects.
    /// </summary>
    [ComVisible(false)]
    [Description("Provides access to settings for IEasyDAClient objects.")]
    [ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess", SessionMode = SessionMode.Required)]
    [DeliveryRequirements(RequireOrderedDelivery = true)]
    [ContractClass(typeof(IEasyDAClientSettingsContract))]
    [InterfaceCompositor(typeof(EasyDAClientSettingsCompositor))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IEasyDAClient", Justification = "Reviewed.")]
    public interface IEasyDAClientSettings
    {
        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        EasyDAInstanceParameters InstanceParameters { [OperationContract] get; [OperationContract] set; }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        EasyDAAdaptableParameters IsolatedParameters { [OperationContract] get; [OperationContract] set; }

        /// <summary>
        /// Specifies that you wish that the object instance works with an "isolated" connection to the OPC server, 
        /// i.e. one that is not shared with other instances.
        /// </summary>
        [Description("Specifies that you wish that the object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        bool Isolated { [OperationContract] get; [OperationContract] set; }
    }
}
