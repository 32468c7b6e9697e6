using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// The <see cref="EasyDAClient"/> object is the main object that allows simple access to
    /// OPC Data Access servers.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(DEasyDAClientEventsContract))]
    [Guid("39278DFA-06A0-4630-BFF3-91F66901C9DF")]
    [InterfaceKind(ComInterfaceKind.IDispatch)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [VBScriptCompatible(false)]
    public interface DEasyDAClientEvents
    {
        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the <see cref="EasyDAClient"/>'s <see cref="EasyDAClient.SubscribeItem(BriviNex.EasyOpc.DataAccess.ServerDescriptor,BriviNex.EasyOpc.DataAccess.ItemDescriptor,int)">SubscribeItem</see> method.
        /// </summary>
        /// <param name="sender">The object that raised the event. Never <see langword="null"/>.</param>
        /// <param name="eventArgs">Additional information about the event.</param>
        [DispId(1002)]
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        void ItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs);
    }
}
