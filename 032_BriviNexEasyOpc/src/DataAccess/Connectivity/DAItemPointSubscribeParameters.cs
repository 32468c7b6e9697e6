/*
 * Defines the subscription settings for an OPC Data Access item point. It adds no state of its own
 * to DAGroupParameters. Every constructor hands its argument straight to a base constructor, and
 * Equals, GetHashCode and GetObjectData use only the base results. The class exists as a separate
 * type: Equals(object) demands this exact runtime type, so group parameters with the same settings
 * never compare equal to it. The attributes attach an editor page, test instance providers and a
 * type converter to it.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// The class is sealed, so the exact-type test in Equals(object) only has to rule out
    /// DAGroupParameters itself and its other subclasses.
    /// </summary>
    [global::System.Serializable]
    [global::System.CLSCompliant(true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::BriviNex.BaseLib.Facets.Facet("BriviNex.EasyOpc.DataAccess.Forms.Internal.DAItemPointSubscribeParametersEditorPage, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "BriviNex.BaseLib.Forms.Facets.IEditorPage, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "{458F68F6-9C49-4B4E-A7C6-0295B9D72C7E}")]
    [global::BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointSubscribeParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.Instances(typeof(global::BriviNex.EasyOpc.DataAccess.Connectivity.DAItemPointSubscribeParameters))]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::System.ComponentModel.TypeConverter(typeof(global::BriviNex.EasyOpc.DataAccess.Connectivity.Internal.DAItemPointSubscribeParametersTypeConverter))]
    public sealed class DAItemPointSubscribeParameters
    : DAGroupParameters
    {
        #region Public and Internal Properties

        [global::JetBrains.Annotations.NotNull]
        public static DAItemPointSubscribeParameters Default
        {
            get
            {
                global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointSubscribeParameters>();

                DAItemPointSubscribeParameters result = default;
                return result;
            }
        }


        public const string DefaultAsString ="";


        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every setting at the defaults of the DAGroupParameters parameterless constructor.
        /// </summary>
        public DAItemPointSubscribeParameters()
        {
        }

        /// <summary>
        /// This class has no fields of its own, so the base copy is the whole copy. For an argument
        /// of this type, overload resolution picks this constructor rather than the
        /// DAGroupParameters one.
        /// </summary>
        public DAItemPointSubscribeParameters([global::JetBrains.Annotations.NotNull] DAItemPointSubscribeParameters parameters)
            : base(parameters)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parameters, nameof(parameters));
        }

        /// <summary>
        /// Turns existing group parameters into item-point subscription parameters by handing them
        /// to the base copy constructor.
        /// </summary>
        public DAItemPointSubscribeParameters([global::JetBrains.Annotations.NotNull] DAGroupParameters groupParameters)
            : base(groupParameters)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
        }

        /// <summary>
        /// Deserialization restores only base entries, because GetObjectData adds nothing of its
        /// own. Any state added to this class would need matching code both here and in
        /// GetObjectData.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAItemPointSubscribeParameters([global::JetBrains.Annotations.NotNull] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// A null argument gives false. Otherwise the result is exactly the base comparison, since
        /// there are no further fields to check.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([global::JetBrains.Annotations.CanBeNull] DAItemPointSubscribeParameters other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return
                base.Equals(other);
        }

        /// <summary>
        /// A reference-equal object returns true before the type test. Any other runtime type,
        /// including plain DAGroupParameters, returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(DAItemPointSubscribeParameters))
            {
                return false;
            }

            return Equals((DAItemPointSubscribeParameters) obj);
        }

        /// <summary>
        /// The XOR with 0 leaves the base hash unchanged. This matches Equals, which also relies
        /// only on the base comparison.
        /// </summary>
        public override int GetHashCode()
        {
            return
                base.GetHashCode() ^
                0;
        }

        /// <summary>
        /// The reference test covers both the same instance and two nulls. After that, exactly one
        /// null gives false, and anything else falls to the typed Equals.
        /// </summary>
        public static bool operator ==([global::JetBrains.Annotations.CanBeNull] DAItemPointSubscribeParameters left, [global::JetBrains.Annotations.CanBeNull] DAItemPointSubscribeParameters right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // If one is null, but not the other, return false.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// Defined as the negation of ==, so the two operators stay consistent.
        /// </summary>
        public static bool operator !=([global::JetBrains.Annotations.CanBeNull] DAItemPointSubscribeParameters left, [global::JetBrains.Annotations.CanBeNull] DAItemPointSubscribeParameters right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Overrides the base Clone, which returns object, by handing the work to the private
        /// DeepClone.
        /// </summary>
        public override object Clone()
        {
            return this.DeepClone();
        }

        /// <summary>
        /// Writes only what the base class writes. This pairs with the deserialization constructor,
        /// which reads nothing extra.
        /// </summary>
        [global::System.Security.SecurityCritical]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // CX5100
            global::BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
        }

        #endregion

        #region Private Methods

        [global::JetBrains.Annotations.NotNull]
        private DAItemPointSubscribeParameters DeepClone()
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointSubscribeParameters>();

            DAItemPointSubscribeParameters result = default;
            return result;
        }

        #endregion
    }
}
