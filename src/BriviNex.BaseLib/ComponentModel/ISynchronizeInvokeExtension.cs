using System;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;

using SysComponentModel = System.ComponentModel;
using InteropServices = System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComponentModel
{
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Operations with <see cref="SysComponentModel.ISynchronizeInvoke"/> interface.
    /// </summary>
    [InteropServices.ComVisible(false)]
    public static class ISynchronizeInvokeExtension
    {
        /// <summary>
        /// Executes given <see cref="Action"/> asynchronously on the thread that created this <see cref="SysComponentModel.ISynchronizeInvoke"/>,
        /// unless the calling thread is the same thread.
        /// </summary>
        /// <param name="synchronizeInvoke">
        /// Instance of the <see cref="SysComponentModel.ISynchronizeInvoke"/> interface.
        /// </param>
        /// <param name="action">
        /// The <see cref="Action"/> to run on the thread that created this <see cref="SysComponentModel.ISynchronizeInvoke"/>,
        /// unless the calling thread is the same thread.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void InvokeIfRequired([JetBrains.Annotations.NotNull] this SysComponentModel.ISynchronizeInvoke synchronizeInvoke,
            [JetBrains.Annotations.NotNull] Action action)
        {
            // Both arguments are checked before any work is done, so a null interface or a null
            // action is reported as a contract failure by name rather than surfacing later as a
            // null reference inside a delegate call.
            ContractUtils.RequiresNotNull(synchronizeInvoke, "synchronizeInvoke");
            ContractUtils.RequiresNotNull(action, "action");

            if (synchronizeInvoke.InvokeRequired)
                synchronizeInvoke.BeginInvoke(action, null);
            else
                action();
        }
    }

    // ---------------------------------------------------------------------------------------------
}
