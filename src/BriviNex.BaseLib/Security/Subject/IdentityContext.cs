using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Subject
{
    /// <summary>
    /// Implements a user-based identity context.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    public class IdentityContext : IIdentityContext
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="userIdentity">User identity. Can be a <b>null</b> reference (<b>Nothing</b> in
        /// Visual Basic).</param>
        [ThrowsNothing]
        public IdentityContext([CanBeNull] IUserIdentity userIdentity) :
            this(userIdentity, null, CommunicationSecurityRanking.Null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="userIdentity">User identity. Can be a <b>null</b> reference (<b>Nothing</b> in
        /// Visual Basic).</param>
        /// <param name="applicationIdentity">Application Identity. Can be a <b>null</b> reference (<b>Nothing</b> in
        /// Visual Basic).</param>
        /// <param name="communicationSecurityRanking">Communication security ranking.</param>
        [ThrowsNothing]
        public IdentityContext([CanBeNull] IUserIdentity userIdentity, [CanBeNull] IApplicationIdentity applicationIdentity,
            CommunicationSecurityRanking communicationSecurityRanking)
        {
            // No argument is checked here. Either identity can be null, and the one-argument
            // constructor passes CommunicationSecurityRanking.Null along with a null application
            // identity.
            ApplicationIdentity = applicationIdentity;
            UserIdentity = userIdentity;
            CommunicationSecurityRanking = communicationSecurityRanking;
        }

        #region Overridden Object Methods

        /// <exclude/>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Null and empty strings are treated the same, so that no stray separator appears. For
            // example, user "u" with no application gives "u", no user with application "a" gives
            // "a", both give "u, a", and neither gives "".
            var userIdentityString = UserIdentity?.ToString();
            var applicationIdentityString = ApplicationIdentity?.ToString();
            if (string.IsNullOrEmpty(userIdentityString))
                return applicationIdentityString ?? "";
            if (string.IsNullOrEmpty(applicationIdentityString))
                return userIdentityString;
            return userIdentityString + ", " + applicationIdentityString;
        }

        #endregion

        #region Implementation of IIdentityContext

        /// <summary>
        /// Gets the application identity. Returns <b>null</b> if no application knowledge applies.
        /// </summary>
        [ThrowsNothing]
        public IApplicationIdentity ApplicationIdentity { get; }

        /// <summary>
        /// Gets the communication security ranking.
        /// </summary>
        [ThrowsNothing]
        public CommunicationSecurityRanking CommunicationSecurityRanking { get; }

        /// <summary>
        /// Gets the user identity. Returns <b>null</b> if no user knowledge applies.
        /// </summary>
        [ThrowsNothing]
        public IUserIdentity UserIdentity { get; }

        #endregion
    }
}
