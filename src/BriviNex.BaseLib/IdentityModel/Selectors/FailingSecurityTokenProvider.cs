using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.IdentityModel.Selectors
{
    /// <summary>
    /// Security token provider that always fails.
    /// </summary>
    internal class FailingSecurityTokenProvider : SecurityTokenProvider
    {
        /// <summary>
        /// Message to be presented in the exception.
        /// </summary>
        [NotNull]
        private readonly string _message;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FailingSecurityTokenProvider([NotNull] string message)
        {
            // The message is stored as given and only read when a token is requested, so a bad
            // message surfaces at that point rather than at construction.
            this._message = message;
        }

        /// <summary>
        /// Returns a token for the supplied timeout.
        /// </summary>
        protected override SecurityToken GetTokenCore(TimeSpan timeout)
        {
            // Let's use SystemException, so this is an unhandled exception "an application is doing something really wrong".
            throw new SystemException(this._message).SetErrorId("BriviNex.{640226C3}");
        }
    }
}
