namespace BriviNex.BaseLib.IdentityModel.User
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.IdentityModel.Selectors;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;

    /// <summary>
    /// A (user) token info.
    /// </summary>
    [ContractClass(typeof(TokenInfoContract))]
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlInclude(typeof(AnonymousTokenInfo))]
    [XmlInclude(typeof(KerberosTokenInfo))]
    [XmlInclude(typeof(UserNameTokenInfo))]
    [XmlInclude(typeof(X509CertificateTokenInfo))]
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class TokenInfo : Parameters
    {
        /// <summary>
        /// Gets the URI of a token profile of this token info.
        /// </summary>
        /// <value>The URI of a token profile of this token info.</value>
        [Category("Basic")]
        [DefaultValue("")]
        [Description("The URI of a token profile of this token info.")]
        [DisplayName("Token Profile")]
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        public abstract string TokenProfile { get; }

        /// <summary>
        /// Creates a <see cref='SecurityTokenProvider'/>.
        /// </summary>
        /// <param name='tokenInfoPolicy'>Token info policy.</param>
        /// <returns>
        /// A new <see cref='SecurityTokenProvider'/>,
        /// or <c>null</c> (<b>Nothing</b> in Visual Basic)
        /// if <see cref="TokenInfo"/> was not sufficiently configured;
        /// subclasses may wish to throw an <see cref="InvalidOperationException"/>
        /// in such case, instead if returning <c>null</c> (<b>Nothing</b> in Visual Basic).
        /// </returns>
        /// <remarks>
        /// Do not use the <paramref name="tokenInfoPolicy"/> parameter;
        /// it is meant for internal use only. It may be changed or removed
        /// in future versions, and may cause the application to break or
        /// behave incorrectly if used.
        /// </remarks>
        [CanBeNull]
        [SecuritySafeCritical]
        public abstract SecurityTokenProvider CreateSecurityTokenProvider([NotNull] TokenInfoPolicy tokenInfoPolicy);


        /// <summary>
        /// Determines whether the token info is applicable with the provided token info policy.
        /// </summary>
        /// <param name="tokenInfoPolicy">Token info policy.</param>
        /// <returns>
        /// <b>true</b> if token is applicable with the provided token info policy; otherwise <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Do not use the <paramref name="tokenInfoPolicy"/> parameter;
        /// it is meant for internal use only. It may be changed or removed
        /// in future versions, and may cause the application to break or
        /// behave incorrectly if used.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual bool IsApplicable([NotNull] TokenInfoPolicy tokenInfoPolicy)
        {
            // A null policy is rejected here, before any subclass logic runs, so overrides that
            // call the base method inherit this check.
            ContractUtils.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));

            // The base answer is false, so a subclass is applicable only if it overrides this.
            // Because overrides combine their own test with this result, an override that ANDs
            // with the base value can never return true while this stays false.
            return false;
        }

        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        protected TokenInfo()
        {
        }

        /// <summary>
        /// A constructor that is used during deserialzation.
        /// </summary>
        /// <param name='info'>Serialization information.</param>
        /// <param name='context'>Serialization context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TokenInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs first with the same info, so this check fires only after
            // the base has already read from it.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion
    }

    #region Contracts

    #pragma warning disable 1591

    /// <summary>
    /// Code Contracts binds this class to TokenInfo so that the conditions written in its members
    /// apply to every implementation of the abstract members.
    /// </summary>
    [ContractClassFor(typeof(TokenInfo))]
    internal abstract class TokenInfoContract : TokenInfo
    {
        #region Construction and Destruction

        /// <summary>
        /// The constructor stays protected because the contract class is never instantiated on its
        /// own.
        /// </summary>
        protected TokenInfoContract()
        {
        }

        #endregion


        #region TokenInfo Overrides

        public override string TokenProfile
        {
            get
            {
                // Every TokenProfile override must return a non-null string. The return below
                // exists only so that this contract body compiles.
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        #endregion
    }

    #pragma warning restore 1591

    #endregion Contracts
}
