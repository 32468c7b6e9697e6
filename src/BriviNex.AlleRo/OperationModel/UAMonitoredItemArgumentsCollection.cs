using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    #region Auxiliary types

    // Documentation is outside the "///" comments, in order to propagate to derived types
    #pragma warning disable 1591

    /// <exclude/>
    [BaseLib.Annotations.Designable, System.ComponentModel.DisplayName("OPC-UA Monitored Item Arguments Collection"),
    System.ComponentModel.Editor("BriviNex.EasyOpc.UA.Forms.Design.UAMonitoredItemArgumentsCollectionEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UAMonitoredItemArgumentsCollection : BaseLib.Collections.ObjectModel.Internal.ObservableRangeCollection<UAMonitoredItemArguments>
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        [BaseLib.Annotations.ThrowsNothing]
        public UAMonitoredItemArgumentsCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public UAMonitoredItemArgumentsCollection([NotNull, ItemNotNull] List<UAMonitoredItemArguments> list)
            : base(BaseLib.Diagnostics.Always.PassThroughAllNonNull(list, nameof(list)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        public UAMonitoredItemArgumentsCollection([NotNull] IEnumerable<UAMonitoredItemArguments> collection)
            : base(BaseLib.Diagnostics.Always.PassThroughNonNull(collection, nameof(collection)))
        {
        }

        #endregion
    }

    // Restore the warning about the missing documentation
    #pragma warning restore 1591

    #endregion
}
