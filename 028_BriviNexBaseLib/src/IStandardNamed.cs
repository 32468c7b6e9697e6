using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Interface implemented by objects whose value may be identified by a symbolic name.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ContractClass(typeof(IStandardNamedContract))]
    public interface IStandardNamed
    {
        /// <summary>
        /// A symbolic name of the current value if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string StandardName
        {
            // The Description sits on the getter, not on the property.
            [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
            get;
            // Settable, so the interface contract is that a null assignment is rejected with
            // ArgumentNullException per InvalidValue, and an empty string means no standard name.
            set;
        }
    }
}
