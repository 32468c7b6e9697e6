namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// An attribute targeted at specifying the unit tester to be used with a class or a structure.
    /// </summary>
    /// <remarks>
    /// A target can hold multiple instances of this attribute. Derived classes do not inherit it.
    /// </remarks>

    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct,
        AllowMultiple = true,
        Inherited = false)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class TesterAttribute : global::System.Attribute
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TesterAttribute" /> class.
        /// </summary>
        /// <param name="typeName">Fully qualified name of the tester type.</param>
        public TesterAttribute([global::JetBrains.Annotations.NotNull] string typeName)
            : this(typeName, "")
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeName, "typeName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TesterAttribute" /> class.
        /// </summary>
        /// <param name="typeName">Fully qualified name of the tester type.</param>
        /// <param name="parameters">Parameters, such as type parmeters for generic testers, encoded in one of the tester parameter formats.</param>
        public TesterAttribute([global::JetBrains.Annotations.NotNull] string typeName,
            [global::JetBrains.Annotations.NotNull] string parameters)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeName, "typeName");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parameters, "parameters");
            TesterTypeName = typeName;
            Parameters = parameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TesterAttribute" /> class.
        /// </summary>
        /// <param name="type">The tester type.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public TesterAttribute([global::JetBrains.Annotations.NotNull] global::System.Type type)
            : this(type.AssemblyQualifiedName, "")
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            global::System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(type.AssemblyQualifiedName != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TesterAttribute" /> class.
        /// </summary>
        /// <param name="type">The tester type.</param>
        /// <param name="parameters">Parameters, such as type parmeters for generic testers, encoded in one of the tester parameter formats.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public TesterAttribute([global::JetBrains.Annotations.NotNull] global::System.Type type,
            [global::JetBrains.Annotations.NotNull] string parameters)
            : this(type.AssemblyQualifiedName, parameters)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            global::System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(type.AssemblyQualifiedName != null);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Parameters, such as type parmeters for generic testers, encoded in one of the tester parameter formats.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        public string Parameters { get; private set; }

        /// <summary>
        /// Fully qualified name of the tester type.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        public string TesterTypeName { get; private set; }

        #endregion

        #region Object Invariant

        [global::System.Diagnostics.Contracts.ContractInvariantMethod]
        [global::JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(this.Parameters != null);
            global::System.Diagnostics.Contracts.Contract.Invariant(this.TesterTypeName != null);
        }

        #endregion

    }
}
