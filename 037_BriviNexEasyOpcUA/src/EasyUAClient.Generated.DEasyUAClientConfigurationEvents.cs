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
        #region DEasyUAClientConfigurationEvents

        /// <summary>
        /// Exposes static events of the EasyUAClient object.
        /// </summary>
        [ComVisible(true)]
        [Description(@"Exposes static events of the EasyUAClient object.")]
        [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I",
            Justification = "This prefix is used by COM event interfaces.")]
        [Guid("06F4301F-D43B-414F-8E93-A8B96D64FA93")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        [InterfaceKind(ComInterfaceKind.Events)]
        [SuppressMessage("BriviNex.Interoperability", "CX1404:ComVisibleInterfaceNaming",
            Justification = "letter D is prefix of the used naming convention")]
        [VBScriptCompatible(false)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
            Justification = "The term is specific.")]
        public interface DEasyUAClientConfigurationEvents
        {
            /// <summary>
            /// Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.
            /// </summary>
            /// <param name="sender">The sender of the event.</param>
            /// <param name="eventArgs">The event arguments.</param>
            [Description(@"Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_loggable",
                Justification = "The term is specific.")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
                Justification = "The term is specific.")]
            [DispId(1)]
            void LogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs eventArgs);
        }

        #endregion DEasyUAClientConfigurationEvents
}
