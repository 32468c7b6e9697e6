using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
        #region DEasyUAClientEvents

        /// <summary>
        /// Exposes events of the EasyUAClient object.
        /// </summary>
        [ComVisible(true)]
        [Description(@"The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.")]
        [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I",
            Justification = "This prefix is used by COM event interfaces.")]
        [Guid("C93C8EFE-A670-42BE-94B0-0D71D10B47C5")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        [InterfaceKind(ComInterfaceKind.Events)]
        [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming",
            Justification = "letter D is prefix of the used naming convention")]
        [VBScriptCompatible(false)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
            Justification = "The term is specific.")]
        public interface DEasyUAClientEvents
        {
            /// <summary>
            /// Raised for every significant change in a subscribed OPC monitored item.
            /// </summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventArgs">The event arguments.</param>
            [Description(@"Raised for every significant change in a subscribed OPC monitored item.")]
            [DispId(1002)]
            void MonitoredItemChanged([NotNull] object sender, [NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs);
        }

        #endregion DEasyUAClientEvents
}
