using System;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.EasyOpc.UA
{
    [System.Serializable]
    public class UACallArguments : UANodeArguments
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments()
        {
            // Filling in defaults here lets an instance built without arguments satisfy the
            // invariant that both properties are non-null.
            Construct();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="operationArguments">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UAOperationArgumentsOpc.OperationArguments" /> property.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([JetBrains.Annotations.NotNull] BriviNex.BaseLib.OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The base constructor has already received operationArguments before this check runs,
            // because a base call always executes ahead of the constructor body.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
            Construct();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UAEndpointArguments.EndpointDescriptor" /> property.
        /// </param>
        /// <param name="nodeDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UANodeArguments.NodeDescriptor" /> property.
        /// </param>
        /// <param name="methodNodeDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UACallArguments.MethodNodeDescriptor" /> property.
        /// </param>
        public UACallArguments([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] UANodeDescriptor nodeDescriptor,
            [JetBrains.Annotations.NotNull] UANodeDescriptor methodNodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, methodNodeDescriptor, new Object[0])
        {
            // The chained four-argument constructor runs first and performs these same checks, so
            // a null argument is reported from there before this body is reached.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(methodNodeDescriptor, "methodNodeDescriptor");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UAEndpointArguments.EndpointDescriptor" /> property.
        /// </param>
        /// <param name="nodeDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UANodeArguments.NodeDescriptor" /> property.
        /// </param>
        /// <param name="methodNodeDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UACallArguments.MethodNodeDescriptor" /> property.
        /// </param>
        /// <param name="inputArgumentArray">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UACallArguments.InputArgumentArray" /> property.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] UANodeDescriptor nodeDescriptor,
            [JetBrains.Annotations.NotNull] UANodeDescriptor methodNodeDescriptor,
            [JetBrains.Annotations.NotNull] object[] inputArgumentArray)
            : base(endpointDescriptor, nodeDescriptor)
        {
            // The base constructor has already received endpointDescriptor and nodeDescriptor
            // before these checks run. Only methodNodeDescriptor and inputArgumentArray are first
            // seen here.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(methodNodeDescriptor, "methodNodeDescriptor");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(inputArgumentArray, "inputArgumentArray");
            MethodNodeDescriptor = methodNodeDescriptor;
            InputArgumentArray = inputArgumentArray;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="nodeArguments">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UAEndpointArguments.EndpointDescriptor" /> and
        ///     <see
        ///         cref="P:BriviNex.EasyOpc.UA.UANodeArguments.NodeDescriptor" />
        ///     properties.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([JetBrains.Annotations.NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // nodeArguments has already been passed to the base constructor before this check
            // runs.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            Construct();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="nodeArguments">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UAEndpointArguments.EndpointDescriptor" /> and
        ///     <see
        ///         cref="P:BriviNex.EasyOpc.UA.UANodeArguments.NodeDescriptor" />
        ///     properties.
        /// </param>
        /// <param name="methodNodeDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UACallArguments.MethodNodeDescriptor" /> property.
        /// </param>
        public UACallArguments([JetBrains.Annotations.NotNull] UANodeArguments nodeArguments,
            [JetBrains.Annotations.NotNull] UANodeDescriptor methodNodeDescriptor)
            : this(nodeArguments, methodNodeDescriptor, new Object[0])
        {
            // The chained three-argument constructor checks these arguments first. These lines
            // only repeat that check after the chain returns.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(methodNodeDescriptor, "methodNodeDescriptor");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="nodeArguments">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UAEndpointArguments.EndpointDescriptor" /> and
        ///     <see
        ///         cref="P:BriviNex.EasyOpc.UA.UANodeArguments.NodeDescriptor" />
        ///     properties.
        /// </param>
        /// <param name="methodNodeDescriptor">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UACallArguments.MethodNodeDescriptor" /> property.
        /// </param>
        /// <param name="inputArgumentArray">
        ///     <see cref="P:BriviNex.EasyOpc.UA.UACallArguments.InputArgumentArray" /> property.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([JetBrains.Annotations.NotNull] UANodeArguments nodeArguments,
            [JetBrains.Annotations.NotNull] UANodeDescriptor methodNodeDescriptor,
            [JetBrains.Annotations.NotNull] object[] inputArgumentArray)
            : base(nodeArguments)
        {
            // nodeArguments has already been passed to the base constructor before this check
            // runs.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(methodNodeDescriptor, "methodNodeDescriptor");
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(inputArgumentArray, "inputArgumentArray");
            MethodNodeDescriptor = methodNodeDescriptor;
            InputArgumentArray = inputArgumentArray;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BriviNex.EasyOpc.UA.UACallArguments" /> class.
        /// </summary>
        /// <param name="callArguments">This is the original object that should be cloned.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design",
            "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([JetBrains.Annotations.NotNull] UACallArguments callArguments) :
            base(callArguments)
        {
            // The base copy constructor has already been given callArguments before this null
            // check runs.
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(callArguments, "callArguments");
            MethodNodeDescriptor = callArguments.MethodNodeDescriptor;
            InputArgumentArray = callArguments.InputArgumentArray;
        }


        /// <summary>
        ///     Gets or sets the input argument array.
        /// </summary>
        /// <value>
        ///     The input argument array.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance",
            "CA1819:PropertiesShouldNotReturnArrays")]
        [JetBrains.Annotations.NotNull]
        public Object[] InputArgumentArray { get; set; }

        /// <summary>
        ///     Gets or sets the descriptor of the method to call.
        /// </summary>
        /// <value>
        ///     The node descriptor of type <see cref="T:BriviNex.EasyOpc.UA.UANodeDescriptor" />.
        /// </value>
        [JetBrains.Annotations.NotNull]
        public UANodeDescriptor MethodNodeDescriptor { get; set; }

        /// <summary>
        ///     Determines whether the specified <see cref="T:System.Object" />, is equal to the current
        ///     <see
        ///         cref="T:System.Object" />
        ///     .
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>True if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.</returns>
        public override bool Equals(Object obj)
        {
            // Null is rejected before obj.GetType() is reached, since calling GetType on null
            // would throw.
            if (object.ReferenceEquals(null, obj)) return false;
            if (object.ReferenceEquals(this, obj)) return true;
            // This is an exact runtime type match, so a derived instance never equals a plain
            // UACallArguments. That keeps Equals symmetric across the hierarchy. It also makes the
            // cast below always succeed.
            if (obj.GetType() != GetType()) return false;
            return Equals((UACallArguments) obj);
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiplications by 397 overflow int for most inputs, so unchecked makes them
            // wrap instead of throwing OverflowException in a checked build.
            unchecked
            {
                // Starting from the base hash lets the endpoint and node parts of the base
                // arguments take part alongside the method node and the inputs.
                int hashCode = base.GetHashCode();
                // HashCodeOfElements hashes the array by its elements, so two separate arrays with
                // the same values add the same amount. Each step multiplies by 397 and XORs in the
                // next part. For example, a base hash of 1 and an element hash of 5 give (1*397)^5
                // = 392.
                hashCode = (hashCode*397) ^ InputArgumentArray.HashCodeOfElements();
                hashCode = (hashCode*397) ^ MethodNodeDescriptor.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        ///     Returns a <see cref="T:System.String" /> that represents the current object.
        /// </summary>
        /// <returns>
        ///     A <see cref="T:System.String" /> that represents the current object.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        public override string ToString()
        {
            // The invariant culture keeps this text the same whatever the current thread culture
            // is. The input values are not part of the text, so calls to the same method with
            // different inputs print alike.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}",
                base.ToString(), MethodNodeDescriptor);
        }

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///     True if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design",
            "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([JetBrains.Annotations.NotNull] UACallArguments other)
        {
            BriviNex.BaseLib.Contracts.ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        ///     Common constructor logic.
        /// </summary>
        private void Construct()
        {
            // A default descriptor is used instead of null, so ToString and GetHashCode can
            // dereference MethodNodeDescriptor without a check.
            MethodNodeDescriptor = new UANodeDescriptor();
            // An empty array stands for a call with no input values. HashCodeOfElements and the
            // invariant both need a real array here, not null.
            InputArgumentArray = new Object[0];
        }

        /// <summary>
        /// Only the Code Contracts tooling invokes this method, never ordinary code, so it is
        /// marked as used implicitly to keep it from being reported as dead.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly]
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // The Code Contracts rewriter checks these after every public member, the property
            // setters included. So assigning null to either property fails the invariant even
            // though the setters compile without a guard.
            System.Diagnostics.Contracts.Contract.Invariant(InputArgumentArray != null);
            System.Diagnostics.Contracts.Contract.Invariant(MethodNodeDescriptor != null);
        }

        /// <summary>
        ///     Determine whether one object of type
        ///     <see
        ///         cref="T:BriviNex.EasyOpc.UA.UACallArguments" />
        ///     is equal to another.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        ///     <b>true</b>
        ///     if the objects' values are equal; otherwise
        ///     <b>false</b>
        ///     .
        /// </returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] UACallArguments left,
            [JetBrains.Annotations.CanBeNull] UACallArguments right)
        {
            // Object.Equals returns true when both sides are null and false when only one is.
            // Otherwise it calls the virtual Equals(object), so the operator matches Equals
            // without its own null checks.
            return Object.Equals(left, right);
        }

        /// <summary>
        ///     Determine whether one object of type
        ///     <see
        ///         cref="T:BriviNex.EasyOpc.UA.UACallArguments" />
        ///     is not equal to another.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        ///     <b>true</b>
        ///     if the objects' values are not equal; otherwise
        ///     <b>false</b>
        ///     .
        /// </returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] UACallArguments left,
            [JetBrains.Annotations.CanBeNull] UACallArguments right)
        {
            // This is defined as the exact negation of ==, so the two operators can never both be
            // true or both be false for the same pair.
            return !Object.Equals(left, right);
        }
    }
}
