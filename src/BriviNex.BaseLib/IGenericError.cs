using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an information about an error condition for components that can throw exception whose error code
    /// is an enumeration or flags.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ContractClass(typeof(IGenericErrorContract))]
    public interface IGenericError
    {
        /// <summary>
        /// The exception instance that caused the current error.
        /// </summary>
        [Description("The exception instance that caused the current error.")]
        [CanBeNull]
        Exception InnerException { get; }

        /// <summary>
        /// The code of the current error.
        /// </summary>
        [Description("The code of the current error.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Enum Code { get; }

        /// <summary>
        /// The type of the error code.
        /// </summary>
        [Description("The type of the error code.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        Type CodeType { get; }

        /// <summary>
        /// A message that describes the current error.
        /// </summary>
        [Description("A message that describes the current error.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [LocalizationRequired(true)]
        string Message { get; }
    }
}
