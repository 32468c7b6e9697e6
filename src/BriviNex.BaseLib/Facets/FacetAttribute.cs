using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// An attribute that sets up an object facet.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = true)]
[ComVisible(false)]
public sealed class FacetAttribute : Attribute
{

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="typeName">
    /// The name of the type of the facet object. Type name shall be fully qualified. 
    /// </param>
    /// <param name="baseTypeName">
    /// The fully qualified name of the common base type used by the facet implementation.
    /// </param>
    /// <param name="facetGuid">
    /// The facet GUID.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="typeName"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).<br/>
    /// -or-<br/>
    /// The <paramref name="baseTypeName"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).</exception>
    public FacetAttribute(
        [NotNull] string typeName,
        [NotNull] string baseTypeName,
        [NotNull] string facetGuid )
    {
        // All three strings are checked here; the other constructors also check before reading
        // type names, so a null type fails with its own parameter name.
        Always.RequiresNotNull( typeName, nameof( typeName ) );
        Always.RequiresNotNull( baseTypeName, nameof( baseTypeName ) );
        Always.RequiresNotNull( facetGuid, nameof( facetGuid ) );

        // The GUID string is stored as given and only parsed when a provider reads it.
        BaseTypeName = baseTypeName;
        FacetGuid = facetGuid;
        TypeName = typeName;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="typeName">
    /// The name of the type of the facet object. Type name shall be fully qualified. 
    /// </param>
    /// <param name="baseType">
    /// The common base type used by the facet implementation.
    /// </param>
    /// <param name="facetGuid">
    /// The facet GUID.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="typeName"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).<br/>
    /// -or-<br/>
    /// The <paramref name="baseType"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).</exception>
    public FacetAttribute(
        [NotNull] string typeName,
        [NotNull] Type baseType,
        [NotNull] string facetGuid)
        : this(        
            Always.PassThroughNonNull( typeName, nameof( typeName ) ),
            Always.PassThroughNonNull( baseType, nameof( baseType ) ).AssemblyQualifiedName ?? "",
            Always.PassThroughNonNull( facetGuid, nameof( facetGuid ) ) )
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="type">
    /// The type of the facet object. Type name shall be fully qualified. 
    /// </param>
    /// <param name="baseType">
    /// The common base type used by the facet implementation.
    /// </param>
    /// <param name="facetGuid">
    /// The facet GUID.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="type"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).<br/>
    /// -or-<br/>
    /// The <paramref name="baseType"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).</exception>
    public FacetAttribute(
        [NotNull] Type type,
        [NotNull] Type baseType,
        [NotNull] string facetGuid)
        : this (
            Always.PassThroughNonNull( type, nameof( type ) ).AssemblyQualifiedName ?? "",
            Always.PassThroughNonNull( baseType, nameof( baseType ) ).AssemblyQualifiedName ?? "",
            Always.PassThroughNonNull( facetGuid, nameof( facetGuid ) ) )
    {
    }


    /// <summary>
    /// Gets the fully qualified name of the common base type used by the facet implementation.
    /// </summary>
    /// <value>
    /// The fully qualified name of the common base type.
    /// </value>
    [NotNull]
    public string BaseTypeName { get; }


    /// <summary>
    /// Gets the facet GUID.
    /// </summary>
    /// <value>
    /// The facet GUID.
    /// </value>
    [NotNull]
    public string FacetGuid { get; }

    /// <summary>
    /// Gets an object that uniquely identifies this attribute.
    /// </summary>
    /// <value>
    /// An object that uniquely identifies this attribute.
    /// </value>
    public override object TypeId
    {
        // Distinct attribute identities let several facet attributes coexist on one type when
        // AllowMultiple is honored by reflection; two attributes with the same GUID and base type
        // name share an identity even when their facet type names differ.
        get { return GetType().FullName + "\0" + FacetGuid + "\0" + BaseTypeName; }
    }


    /// <summary>
    /// Gets the name of the type of the facet object. Type name is fully qualified. 
    /// </summary>
    /// <value>
    /// The the name of the type of the facet object.
    /// </value>
    [NotNull]
    public string TypeName { get; }

}

}
