namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// An attribute targeted at using a tester with invalid values of a specified type, which throw a specified exception type upon use.
    /// </summary>
    /// <remarks>A target can hold multiple instances of this attribute.</remarks>
    [global::System.AttributeUsage(global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Parameter, AllowMultiple = true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class InvalidValuesAttribute : FactoryTypeAttribute
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValuesAttribute" /> class.
        /// </summary>
        /// <param name="typeName">Fully qualified name of the factory type.</param>
        /// <param name="exceptionTypeName">Fully qualified name of the exception type that is thrown by each of the values.</param>
        public InvalidValuesAttribute([global::JetBrains.Annotations.NotNull] string typeName,
            [global::JetBrains.Annotations.NotNull] string exceptionTypeName)
            : base(typeName)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeName, "typeName");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exceptionTypeName, "exceptionTypeName");
            ExceptionTypeName = exceptionTypeName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValuesAttribute" /> class.
        /// </summary>
        /// <param name="typeName">Fully qualified name of the factory type.</param>
        /// <param name="exceptionType">Exception type that is thrown by each of the values.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public InvalidValuesAttribute([global::JetBrains.Annotations.NotNull] string typeName,
            [global::JetBrains.Annotations.NotNull] global::System.Type exceptionType)
            : this(typeName, GetFullName(exceptionType))
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeName, "typeName");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exceptionType, "exceptionType");
            global::System.Diagnostics.Contracts.Contract.Requires(exceptionType.AssemblyQualifiedName != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValuesAttribute" /> class.
        /// </summary>
        /// <param name="type">The factory type.</param>
        /// <param name="exceptionTypeName">Fully qualified name of the exception type that is thrown by each of the values.</param>

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public InvalidValuesAttribute([global::JetBrains.Annotations.NotNull] global::System.Type type,
            [global::JetBrains.Annotations.NotNull] string exceptionTypeName)
            : this(type.AssemblyQualifiedName, exceptionTypeName)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            global::System.Diagnostics.Contracts.Contract.Requires(type.AssemblyQualifiedName != null);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exceptionTypeName, "exceptionTypeName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValuesAttribute" /> class.
        /// </summary>
        /// <param name="type">The factory type.</param>
        /// <param name="exceptionType">Exception type that is thrown by each of the values.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public InvalidValuesAttribute([global::JetBrains.Annotations.NotNull] global::System.Type type,
            [global::JetBrains.Annotations.NotNull] global::System.Type exceptionType)
            : this(type.AssemblyQualifiedName, GetFullName(exceptionType))
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            global::System.Diagnostics.Contracts.Contract.Requires(type.AssemblyQualifiedName != null);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exceptionType, "exceptionType");
            global::System.Diagnostics.Contracts.Contract.Requires(exceptionType.AssemblyQualifiedName != null);
        }

        [global::JetBrains.Annotations.NotNull]
        private static string GetFullName([global::JetBrains.Annotations.NotNull] global::System.Type exceptionType)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(exceptionType, "exceptionType");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            return exceptionType.FullName;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Name of the exception type that is thrown by one or many of the values.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        public string ExceptionTypeName { get; private set; }

        #endregion

        #region Object Invariant

        [global::System.Diagnostics.Contracts.ContractInvariantMethod]
        [global::JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(this.ExceptionTypeName != null);
        }

        #endregion

    }
}
