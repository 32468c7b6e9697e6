using JetBrains.Annotations;
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// An interface for objects being named callers, that is, they provide caller's name.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ContractClass(typeof (INamedCallerContract))]
    public interface INamedCaller
    {
        /// <summary>
        /// Caller name.
        /// </summary>
        [NotNull]
        string CallerName { get; }
    }

}
