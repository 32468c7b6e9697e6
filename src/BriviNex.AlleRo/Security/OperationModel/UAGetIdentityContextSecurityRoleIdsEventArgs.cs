using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.OperationModel;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Security.OperationModel;

/// <summary>
/// Event arguments for getting the security role IDs of an identity context.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAGetIdentityContextSecurityRoleIdsEventArgs : GetIdentityContextSecurityRoleIdsEventArgs
{
    #region Constructors and destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="identityContext">Identity context to use.</param>
        [ThrowsNothing]
        public UAGetIdentityContextSecurityRoleIdsEventArgs([CanBeNull] IIdentityContext? identityContext)
            : base(identityContext)
        {
        }

        /// <summary>
        /// Copying constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAGetIdentityContextSecurityRoleIdsEventArgs([NotNull] UAGetIdentityContextSecurityRoleIdsEventArgs other)
            : base(Always.PassThroughNonNull(other))
        {
        }
    #endregion
}
