using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Principal
{
    /// <summary>
    /// Provides extension methods for the <see cref="IIdentity"/> type.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    public static class IIdentityExtension
    {
        /// <summary>
        /// Gets the name of the <see cref="IIdentity"/>, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic)
        /// if the name is not available.
        /// </summary>
        /// <param name="identity">Instance of <see cref="IIdentity"/>.</param>
        /// <returns><b>System.String</b> value.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static string SafeGetName([NotNull] this IIdentity identity)
        {
            Always.RequiresNotNull(identity, nameof(identity));

            // Reading Name can throw SecurityException. That case is turned into null, while any
            // other exception still propagates.
            try
            {
                return identity.Name;
            }
            catch (SecurityException)
            {
                return null;
            }
        }
    }
}
