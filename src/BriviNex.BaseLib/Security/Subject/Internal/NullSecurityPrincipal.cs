using System;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Subject.Internal
{
#pragma warning disable 1591
    // Documentation comments are disabled because these types are intended for internal use only.
    // They have to be public in order to be testable within BriviNex.UtLib, and their names are distinctive enough
    // to prevent real-live conflicts.

    /// <summary>
    /// Implements a null security principal.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1"
            + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class NullSecurityPrincipal : ISecurityPrincipal
    {
        #region Singletons

        /// <summary>
        /// Singleton instance of the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly NullSecurityPrincipal Instance = new NullSecurityPrincipal();

        #endregion

        #region Implementation of ISecurityPrincipal

        public IIdentityContext IdentityContext => null;

        /// <summary>
        /// This returns a sequence that completes at once without any value, which matches IsInRole
        /// always returning false. The argument is still checked so that null fails in the same way
        /// as it does for the other principals.
        /// </summary>
        public IObservable<bool> GetIsInRoleObservable(ISecurityRole securityRole)
        {
            Always.RequiresNotNull(securityRole, nameof(securityRole));

            return Observable.Empty<bool>();
        }

        public bool IsInRole(ISecurityRole securityRole)
        {
            Always.RequiresNotNull(securityRole, nameof(securityRole));

            return false;
        }

        #endregion
    }
}
