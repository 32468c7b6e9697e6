using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Manages security roles for anonymous users.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [CLSCompliant(true)]
    public interface IAnonymousUserManager
    {
        /// <summary>
        /// The (modifiable) set of security role IDs assigned to anonymous users.
        /// </summary>
        /// <value>
        /// The (modifiable) set of security role IDs assigned to anonymous users.
        /// </value>
        [NotNull, ElementsNotNull]
        [Description("The (modifiable) set of security role IDs assigned to anonymous users.")]
        [DisplayName("Security Role ID Set")]
        [ThrowsNothing]
        ISet<string> SecurityRoleIdSet { get; }
    }
}
