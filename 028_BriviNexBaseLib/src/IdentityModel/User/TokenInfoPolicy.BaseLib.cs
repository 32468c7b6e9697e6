/*
 * Holds three string settings for a token: a profile name, a security policy URI and a service
 * principal name, each expected never to be null. The parameterless constructor chains to the
 * one-argument constructor with an empty profile, so every instance starts with three non-null,
 * possibly empty strings. ToString reports only the profile, and ObjectInvariant states the
 * non-null rule for all three properties.
 */
namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary />
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class TokenInfoPolicy
    {
        /// <summary />
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TokenInfoPolicy()
            : this(string.Empty)
        {
        }

        /// <summary />
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TokenInfoPolicy([JetBrains.Annotations.NotNull] string tokenProfile)
        {
            // The empty-string constructor passes this check, so only a null profile is rejected.
            // The argument is stored as TokenProfile; the other string properties start empty.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(tokenProfile, "tokenProfile");
            this.TokenProfile = tokenProfile;
            // Starting these two as empty rather than null is what lets ObjectInvariant hold as
            // soon as construction ends.
            this.SecurityPolicyUri = string.Empty;
            this.ServicePrincipalName = string.Empty;
        }

        /// <summary />
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string SecurityPolicyUri { get; set; }

        /// <summary />
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        public string ServicePrincipalName { get; set; }

        /// <summary />
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        public string TokenProfile { get; set; }

        /// <summary />
        public override string ToString()
        {
            // Returns TokenProfile unchanged; the constructors always assign it, so the result is
            // not null.
            return this.TokenProfile;
        }

        /// <summary>
        /// Code Contracts treats this as the class invariant; when the contracts rewriter is
        /// applied, it is checked after each public member runs, so nothing calls it directly.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // An empty string passes each of these checks; only null fails.
            System.Diagnostics.Contracts.Contract.Invariant(this.SecurityPolicyUri != null);
            System.Diagnostics.Contracts.Contract.Invariant(this.ServicePrincipalName != null);
            System.Diagnostics.Contracts.Contract.Invariant(this.TokenProfile != null);
        }
    }
}
