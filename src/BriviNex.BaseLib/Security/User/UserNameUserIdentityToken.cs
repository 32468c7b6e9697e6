using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Represents a user name user identity token.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
        + "Version=5.84.374.1"
        + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UserNameUserIdentityToken : IUserIdentityToken
    {
        /// <summary>
        /// Initializes a new instance of the <b>UserNameUserIdentityToken</b> class.
        /// </summary>
        [ThrowsNothing]
        public UserNameUserIdentityToken() :
            this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>UserNameUserIdentityToken</b> class.
        /// </summary>
        /// <param name="userName">User name of the user identity.</param>
        /// <exception cref="System.ArgumentNullException">
        ///	<para><paramref name="userName"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UserNameUserIdentityToken([NotNull] string userName) :
            this(Always.PassThroughNonNull(userName, nameof(userName)), string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>UserNameUserIdentityToken</b> class.
        /// </summary>
        /// <param name="userName">User name of the user identity.</param>
        /// <param name="password">Password of the user identity.</param>
        /// <exception cref="System.ArgumentNullException">
        ///	<para><paramref name="userName"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        ///	<para>- or -</para>
        ///	<para><paramref name="password"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UserNameUserIdentityToken([NotNull] string userName, [NotNull] string password)
        {
            // Both arguments are checked before either property is assigned, so a null password
            // never leaves a token with only the user name set. The one-argument constructor
            // checks the user name itself and then supplies an empty password, so its
            // ArgumentNullException names "userName".
            Always.RequiresNotNull(userName, nameof(userName));
            Always.RequiresNotNull(password, nameof(password));

            // The default constructor reaches this point with two empty strings. A token is
            // therefore always created, even when there are no credentials, and neither property
            // is ever null.
            Password = password;
            UserName = userName;
        }

        /// <summary>
        /// Gets the user name of this user identity token.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public string UserName { get; }

        /// <summary>
        /// Gets the password of this user identity token.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public string Password { get; }

        #region Implementation of IUserIdentityToken

        /// <summary>
        /// Gets the profile of this user identity token.
        /// </summary>
        [ThrowsNothing]
        public string TokenProfile => "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

        #endregion
    }
}
