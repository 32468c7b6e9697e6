namespace BriviNex.EasyOpc.UA.Toolkit
{
    #region Using directives

    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.UA.Sdk;

    #endregion

    /// <summary>
    /// Represents a a call on call log.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UACallEntry
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="objectNodeDescriptor">
        /// The object node descriptor.
        /// </param>
        /// <param name="methodNodeDescriptor">
        /// The method node descriptor.
        /// </param>
        /// <param name="inputArguments">
        /// The input arguments.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallEntry([NotNull] UANodeDescriptor objectNodeDescriptor,
            [NotNull] UANodeDescriptor methodNodeDescriptor, [NotNull] object[] inputArguments)
        {
            // All three arguments are required; an empty input argument array is allowed for a
            // call with no inputs.
            ContractUtils.RequiresNotNull(objectNodeDescriptor, "objectNodeDescriptor");
            ContractUtils.RequiresNotNull(methodNodeDescriptor, "methodNodeDescriptor");
            ContractUtils.RequiresNotNull(inputArguments, "inputArguments");

            ObjectNodeDescriptor = objectNodeDescriptor;
            MethodNodeDescriptor = methodNodeDescriptor;
            InputArguments = inputArguments;
        }

        /// <summary>
        /// Gets the input arguments.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public object[] InputArguments { get; private set; }

        /// <summary>
        /// Gets the method node descriptor.
        /// </summary>
        [NotNull]
        public UANodeDescriptor MethodNodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the object node descriptor.
        /// </summary>
        [NotNull]
        public UANodeDescriptor ObjectNodeDescriptor { get; private set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The invariants require every property of an entry to stay non-null for its whole
            // lifetime.
            Contract.Invariant(InputArguments != null);
            Contract.Invariant(MethodNodeDescriptor != null);
            Contract.Invariant(ObjectNodeDescriptor != null);
        }
    }

}
