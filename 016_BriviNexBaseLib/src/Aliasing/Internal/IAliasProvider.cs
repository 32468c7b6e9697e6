using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// Provides values of aliases, and notifications about alias changes.
    /// </summary>
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [ComVisible(false), CLSCompliant(true)]
    [Description("Provides values of aliases, and notifications about alias changes.")]
    public interface IAliasProvider
    {
        /// <summary>
        /// Event raised to notify that one or more aliases have been changed.
        /// </summary>
        event EventHandler<AliasesChangedEventArgs> AliasesChanged;

        /// <summary>
        /// Finds an alias specified by its name.
        /// </summary>
        /// <param name="aliasName">
        /// <para>
        /// Name of the alias to find. Cannot be <c>null</c>.
        /// </para>
        /// <para>
        /// There can be only one alias of a given name. A namespace-sequence syntax can be used to organize aliases into
        /// multiple, hierarchically-structured namespaces. The segment separator character is '.'.
        /// </para>
        /// </param>
        /// <returns>Object containing the name and value of the alias. Null if no such alias.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Description("Finds an alias specified by its name.")]
        [CanBeNull]
        ValueResult FindAlias([NotNull] string aliasName);
    }


}
