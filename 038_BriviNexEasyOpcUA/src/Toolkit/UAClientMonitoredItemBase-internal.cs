using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using Opc.Ua.Client;


namespace BriviNex.EasyOpc.UA.Toolkit
{
	// ReSharper disable once PartialTypeWithSinglePart
	internal partial class UAClientMonitoredItemBase
	{
		#region OnDeleteError()
		/// <summary>
		/// Called after monitored item error on deleting.
		/// </summary>
		/// <param name="monitoredItemId"></param>
		/// <param name="sdkResult"></param>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk"),
		SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		internal protected virtual void OnDeleteError(uint monitoredItemId, StatusCode sdkResult)
		{
            // Validate arguments using CodeContracts
            ContractUtils.RequiresNotNullState(this.InternalClientSession, Resource1.UAClientMonitoredItemBase_OnDeleteError_InternalClientSessionNull);
        }
		#endregion
	}
}
