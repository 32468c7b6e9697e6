using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.BaseLib.Security.OperationModel
{
    /// <summary>
    /// Arguments for the "Get Identity Context Security Role IDs" event.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1"
            + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class GetIdentityContextSecurityRoleIdsEventArgs : ProcessedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <b>GetIdentityContextSecurityRoleIdsEventArgs</b> class.
        /// </summary>
        [ThrowsNothing]
        public GetIdentityContextSecurityRoleIdsEventArgs() :
            this((IIdentityContext)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>GetIdentityContextSecurityRoleIdsEventArgs</b> class.
        /// </summary>
        /// <param name="other">Instance to be copied from.</param>
        /// <exception cref="System.ArgumentNullException">
        ///	<para><paramref name="other"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public GetIdentityContextSecurityRoleIdsEventArgs([NotNull] GetIdentityContextSecurityRoleIdsEventArgs other) :
            base(Always.PassThroughNonNull(other, nameof(other)))
        {
            // The copy takes Result by reference, so the list is shared between the two instances.
            // The handled state is copied by the base constructor.
            IdentityContext = other.IdentityContext;
            _result = other.Result;
        }

        /// <summary>
        /// Initializes a new instance of the <b>GetIdentityContextSecurityRoleIdsEventArgs</b> class.
        /// </summary>
        /// <param name="identityContext">Identity context.</param>
        [ThrowsNothing]
        public GetIdentityContextSecurityRoleIdsEventArgs([CanBeNull] IIdentityContext identityContext)
        {
            IdentityContext = identityContext;
        }

        /// <summary>
        /// Gets identity context.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        public IIdentityContext IdentityContext { get; }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        private IReadOnlyList<string> _result;

        /// <summary>
        /// Gets or sets the security role IDs list.
        /// </summary>
        [CanBeNull]
        [ElementsNotNull]
        public IReadOnlyList<string> Result
        {
            [ThrowsNothing]
            get => _result;
            // Null is accepted and clears the result. A non-null list that contains a null element
            // throws ArgumentNullException.
            [Throws(typeof(ArgumentNullException))]
            set => _result = Always.PassThroughNullOrAllNonNull(value, nameof(value));
        }

        /// <summary>
        /// Marks the event as handled, and passes value that the event must return.
        /// </summary>
        /// <param name="securityRoleIdList">The value that the event must return.</param>
        /// <exception cref="System.ArgumentNullException">
        ///	<para><paramref name="securityRoleIdList"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        ///	<para>- or -</para>
        ///	<para><paramref name="securityRoleIdList"/> contains an element that is a <b>null</b> reference 
        ///	(<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public void HandleAndReturn([NotNull] [ElementsNotNull] IReadOnlyList<string> securityRoleIdList)
        {
            // Unlike the Result setter, this method rejects a null list as well as null elements.
            // Result is assigned before Handled, so a failed check leaves both unchanged.
            Always.RequiresAllNotNull(securityRoleIdList, nameof(securityRoleIdList));

            Result = securityRoleIdList;
            Handled = true;
        }
    }
}
