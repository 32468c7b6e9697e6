namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// An attribute targeted at using a tester with an array of valid values, which do not throw any exception upon use.
    /// </summary>
    /// <remarks>A target can hold multiple instances of this attribute.</remarks>
    [global::System.AttributeUsage(global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Parameter, AllowMultiple = true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ValidValuesAttribute : FactoryTypeAttribute
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValuesAttribute" /> class.
        /// </summary>
        /// <param name="typeName">Fully qualified name of the factory type.</param>
        public ValidValuesAttribute([global::JetBrains.Annotations.NotNull] string typeName)
            : base(typeName)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeName, "typeName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValuesAttribute" /> class.
        /// </summary>
        /// <param name="type">The factory type.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValidValuesAttribute([global::JetBrains.Annotations.NotNull] global::System.Type type)
            : base(type)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");
            global::System.Diagnostics.Contracts.Contract.Requires(type.AssemblyQualifiedName != null);
        }

        #endregion

    }
}
