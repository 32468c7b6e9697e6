/*
 * Attribute that tags a class, struct or interface with three strings: a type name, a base type
 * name and a facet GUID string. Three constructors accept either names or Type objects. The
 * Type-based ones turn each Type into its assembly-qualified name and chain to the all-string
 * constructor, which is the only place the properties are stored. Because AllowMultiple is true,
 * one type may carry several of these attributes. A contract invariant keeps all three properties
 * non-null.
 */
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Facets
{
    /// <summary>
    /// Attribute used to provide type name of a facet.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct |
System.AttributeTargets.Interface, AllowMultiple = true)]
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType", Justification = "We are okay with this.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", Justification = "We do not need these accessors.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability",
"CX1417:ComVisibilityFromInterface", Justification = "ComVisibility does not apply to COM classes.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local", Justification = "This is libarary code, not knowing how it will be used.")]
    public sealed class FacetAttribute : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FacetAttribute"/> with the specified
        /// type name, base type name and facet GUID.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid", Justification = "We will keep 'guid'.")]
        public FacetAttribute(
            [NotNull] string typeName,
            [NotNull] string baseTypeName,
            [NotNull] string facetGuid)
        {
            // The checks come before the assignments, so a null never reaches the properties that
            // the invariant below requires to be non-null.
            ContractUtils.RequiresNotNull(typeName, "typeName");
            ContractUtils.RequiresNotNull(baseTypeName, "baseTypeName");
            ContractUtils.RequiresNotNull(facetGuid, "facetGuid");
            this.TypeName = typeName;
            this.BaseTypeName = baseTypeName;
            // facetGuid is stored as the given string; nothing here parses it or checks its GUID
            // format.
            this.FacetGuid = facetGuid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FacetAttribute"/> with the specified
        /// type, base type and facet GUID.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Validated.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid", Justification = "We will keep 'guid'.")]
        public FacetAttribute(
            [NotNull] string typeName,
            [NotNull] System.Type baseType,
            [NotNull] string facetGuid)
            : this(typeName, baseType.AssemblyQualifiedName, facetGuid)
        {
            // baseType reaches the stored value only as its AssemblyQualifiedName. For example,
            // typeof(string) becomes "System.String, " followed by its assembly details, and the
            // Type object itself is not kept.
            ContractUtils.RequiresNotNull(typeName, "typeName");
            ContractUtils.RequiresNotNull(baseType, "baseType");
            // AssemblyQualifiedName is null for some Type objects, such as generic type
            // parameters, so this precondition keeps BaseTypeName non-null.
            System.Diagnostics.Contracts.Contract.Requires(baseType.AssemblyQualifiedName != null);
            ContractUtils.RequiresNotNull(facetGuid, "facetGuid");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FacetAttribute"/> with the specified
        /// type, base type and facet GUID.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", Justification = "We do not need these accessors.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Validated.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid", Justification = "We will keep 'guid'.")]
        public FacetAttribute(
            [NotNull] System.Type type,
            [NotNull] System.Type baseType,
            [NotNull] string facetGuid)
            : this(type.AssemblyQualifiedName, baseType.AssemblyQualifiedName, facetGuid)
        {
            // Both type and baseType become assembly-qualified names, so TypeName holds the full
            // name of type rather than a short name given by hand.
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.RequiresNotNull(baseType, "baseType");
            System.Diagnostics.Contracts.Contract.Requires(type.AssemblyQualifiedName != null);
            System.Diagnostics.Contracts.Contract.Requires(baseType.AssemblyQualifiedName != null);
            ContractUtils.RequiresNotNull(facetGuid, "facetGuid");
        }

        /// <summary>
        /// Provides a base type name.
        /// </summary>
        [NotNull]
        public string BaseTypeName
        {
            // The private setter means only the constructors assign this value; users of the
            // attribute can only read it.
            get;
            private set;
        }

        /// <summary>
        /// Provides a facet GUID.
        /// </summary>
        [NotNull]
        public string FacetGuid
        {
            get;
            private set;
        }

        /// <summary>
        /// Provides a type name.
        /// </summary>
        [NotNull]
        public string TypeName
        {
            get;
            private set;
        }

        /// <summary>
        /// Code Contracts checks this method's invariants at the end of the constructors and other
        /// public members; it restates that all three properties stay non-null.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(this.BaseTypeName != null);
            System.Diagnostics.Contracts.Contract.Invariant(this.FacetGuid != null);
            System.Diagnostics.Contracts.Contract.Invariant(this.TypeName != null);
        }
    }
}
