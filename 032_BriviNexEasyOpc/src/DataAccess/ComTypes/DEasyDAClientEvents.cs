using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// The <see cref="EasyDAClient" /> object is the main object that allows simple access to OPC Data Access servers.
    /// </summary>
    [ComVisible(true)]
    [Guid("39278DFA-06A0-4630-BFF3-91F66901C9DF")]
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
    [VBScriptCompatible(false)]
    [InterfaceKind(ComInterfaceKind.Events)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [ContractClass(typeof(DEasyDAClientEventsContract))]
    public interface DEasyDAClientEvents
    {
        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method..
        /// </summary>
        /// <remarks>
        /// <para>
        /// WARNING: The method may be called on a thread different from the thread where component's methods are being called.
        /// </para>
        /// </remarks>
        [DispId(1002)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a", Justification = "Reviewed.")]
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem", Justification = "Reviewed.")]
        void ItemChanged([NotNull] object sender0, [NotNull] EasyDAItemChangedEventArgs eventArgs);
    }
}
