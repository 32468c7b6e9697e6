using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace LINQPad
{
    /// <summary>
    /// Provides additional dynamic member information.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [ContractClass(typeof(CustomMemberProviderContract))]
    public interface ICustomMemberProvider
    {
        /// <summary>
        /// Gets additional dynamic member names.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<string> GetNames();

        /// <summary>
        /// Gets additional dynamic member types.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<Type> GetTypes();

        /// <summary>
        /// Gets additional dynamic member values.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<object> GetValues();
    }
}
