namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary />
    [System.Runtime.InteropServices.Guid("5C3937A7-B2E8-4170-9940-BB511C558030")]
    [System.Security.SecuritySafeCritical]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.BaseLib.IdentityModel.User.ComTypes._TokenSelectionPolicy))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Determines how the client chooses the user identity for communication with the server.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Testing.TestOption("UnequalTest", false)]
    [BriviNex.BaseLib.Testing.Instances(typeof(BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy))]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.IdentityModel.User.TokenSelectionPolicyInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Serializable]
    public partial class TokenSelectionPolicy : Parameters, BriviNex.BaseLib.IdentityModel.User.ComTypes._TokenSelectionPolicy
    {
        /// <summary />
        public TokenSelectionPolicy([JetBrains.Annotations.NotNull] TokenSelectionPolicy tokenSelectionPolicy)
            : this()
        {
            // The source policy must be non-null. The copy starts from the state set by the
            // parameterless constructor, and nothing is read from the source here.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(tokenSelectionPolicy, "tokenSelectionPolicy");
        }

        // Keys are token profiles and values are their priorities. The field is readonly and must
        // never be null, as the invariant below requires.
        [JetBrains.Annotations.NotNull]
        private readonly System.Collections.Generic.Dictionary<string, int> _tokenProfilePriorityDictionary=new System.Collections.Generic.Dictionary<string, int>();

        /// <summary />
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected TokenSelectionPolicy([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs before this check, so it already receives info before the
            // null check is applied here.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Default token selection policy
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy Default
        {
            get
            {
                // Callers may rely on a non-null result even though the body returns default.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy>();
                BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy result = default;
                return result;
            }
        }

        /// <summary>
        /// Tests if two <see cref="TokenSelectionPolicy"/> objects are equal.
        /// </summary>
        /// <param name="left">The object on the left side of the operator.</param>
        /// <param name="right">The object on the right side of the operator.</param>
        /// <returns><c>true</c> if objects are equal, <c>false</c> otherwise.</returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy left, [JetBrains.Annotations.CanBeNull] BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy right)
        {
            // Null-tolerant equality: two nulls are equal, and otherwise the virtual Equals
            // override decides.
            return System.Object.Equals(left, right);
        }

        /// <summary>
        /// Tests if two <see cref="TokenSelectionPolicy"/> objects are not equal.
        /// </summary>
        /// <param name="left">The object on the left side of the operator.</param>
        /// <param name="right">The object on the right side of the operator.</param>
        /// <returns><c>true</c> if objects are not equal, <c>false</c> otherwise.</returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy left, [JetBrains.Annotations.CanBeNull] BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy right)
        {
            // Kept as the exact negation of == so both operators always agree.
            return (!System.Object.Equals(left, right));
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // If the reference is null, return false.
            if (obj == null)
                return false;
            // Optimization for a common success case, required by the contract.
            if (object.ReferenceEquals(this, obj))
                return true;
            // Check that the runtime types are the same
            if (obj.GetType() != GetType())
                return false;
            // Typecast and do an internal test.
            return this.Equals((BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy)obj);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Has to be overridden together with Equals.
            return 0;
        }

        /// <summary />
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [JetBrains.Annotations.CanBeNull]
        public virtual System.IdentityModel.Tokens.SecurityToken GetSecurityToken([JetBrains.Annotations.NotNull] BriviNex.BaseLib.IdentityModel.User.TokenInfo tokenInfo, [JetBrains.Annotations.NotNull] BriviNex.BaseLib.IdentityModel.User.TokenInfoPolicy tokenInfoPolicy)
        {
            // Both arguments are required to be non-null. A null result is allowed, as the return
            // annotation states.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(tokenInfo, "tokenInfo");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(tokenInfoPolicy, "tokenInfoPolicy");
            System.IdentityModel.Tokens.SecurityToken result = default;
            return result;
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>The copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always returns a deep copy rather than a copy that shares state with this
            // instance.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize this object.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Uses the NoContract variant of the null check, then defers to the base class so that
            // its data is written to info.
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");
            // Only the base state is written, so nothing added by this class is serialized here.
            base.GetObjectData(info, context);
        }

        // The COM display text is whatever ToString returns.
        string BriviNex.BaseLib.IdentityModel.User.ComTypes._TokenSelectionPolicy.DisplayString
        {
            // Same text as ToString, so COM clients and .NET callers see identical display
            // strings.
            get { return this.ToString(); }
        }

        string BriviNex.BaseLib.IdentityModel.User.ComTypes._TokenSelectionPolicy.StandardName
        {
            get
            {
                // COM callers may rely on a non-null StandardName even though the body returns
                // default.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                string result = default;
                return result;
            }
            // The setter goes through the base _Parameters interface, so the value is stored by
            // the base implementation.
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        // Reached only from Equals(object), after the null, reference and runtime-type checks have
        // all passed.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool Equals([JetBrains.Annotations.NotNull] BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool result = default;
            return result;
        }

        // Declares a non-null result for the deep copy.
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy DeepClone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy>();
            BriviNex.BaseLib.IdentityModel.User.TokenSelectionPolicy result = default;
            return result;
        }

        // The priority dictionary must exist for the whole lifetime of the object.
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // The field is readonly and initialized where it is declared, so this condition
            // already holds before any constructor body runs.
            System.Diagnostics.Contracts.Contract.Invariant(this._tokenProfilePriorityDictionary != null);
        }

        // Returns an int preference for the given policy and passes back detail, which may be
        // null, through the out parameter.
        private int TokenInfoPolicyPreference([JetBrains.Annotations.NotNull] BriviNex.BaseLib.IdentityModel.User.TokenInfoPolicy tokenInfoPolicy, [JetBrains.Annotations.CanBeNull] out string detail)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(tokenInfoPolicy, "tokenInfoPolicy");
            int result = default;
            // An out parameter must be assigned on every path, so detail is set to null before
            // returning.
            detail = null;
            return result;
        }

        // Explicit COM implementation that exposes the runtime type to COM clients.
        System.Type BriviNex.BaseLib.IdentityModel.User.ComTypes._TokenSelectionPolicy.GetType()
        {
            // base.GetType returns the runtime type, so the result is the same as calling GetType
            // on the object.
            return base.GetType();
        }
    }
}
