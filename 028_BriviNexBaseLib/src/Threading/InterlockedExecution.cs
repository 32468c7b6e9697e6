using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Represents a multithread exclusive execution. To mark the end of intended
    /// exclusive execution, call <see cref="Dispose"/> on particular instance.
    /// </summary>
    [ComVisible(false)]
    public sealed partial class InterlockedExecution : IDisposable
    {
        /// <summary>
        /// The region this execution belongs to. The field is nullable.
        /// </summary>
        [CanBeNull]
        private InterlockedExecutionRegion _region; 

        internal InterlockedExecution([NotNull] InterlockedExecutionRegion region)
        {
            // The region must be non-null. The constructor is internal, so instances come only
            // from inside this assembly.
            ContractUtils.RequiresNotNull(region, "region");
        }
    }
}
