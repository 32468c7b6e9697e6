using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// An object facet provider, based on <see cref="FacetAttribute"/> class attributes.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AttributeBasedFacetProvider<TFacet> : IFacetProvider<TFacet>
    where TFacet : class
{

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <remarks>
    /// Uses <typeparamref name="TFacet"/> as the base type.
    /// </remarks>
    public AttributeBasedFacetProvider()
        : this(typeof(TFacet))
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseType">
    /// The common base type.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="baseType"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).</exception>
    public AttributeBasedFacetProvider( [NotNull] Type baseType )
    {
        Always.RequiresNotNull( baseType, nameof( baseType ) );

        BaseType = baseType;
    }


    /// <summary>
    /// Returns null for an empty name, so a facet attribute whose facet type name came out empty
    /// yields no facet instead of a type load failure.
    /// </summary>
    [CanBeNull]
    private static TFacet CreateObjectFacet(
        [NotNull] string facetTypeName, [NotNull] object obj, [CanBeNull] object context )
    {
        if ( string.IsNullOrEmpty( facetTypeName ) )
            return null;

        // Throws when the named type cannot be loaded, so a facet attribute naming a missing type
        // surfaces as an exception, not as an unsupported facet.
        var typeDescriptor = Type.GetType( facetTypeName, true );
        // The facet type needs a constructor taking the object and the context, in that order; a
        // missing constructor makes the activator throw.
        return (TFacet) Activator.CreateInstance( typeDescriptor, obj, context );
    }


    /// <summary>
    /// Gets the common base type.
    /// </summary>
    /// <value>
    /// The common base type.
    /// </value>
    [NotNull]
    public Type BaseType { get; }


    /// <summary>
    /// Gets an instance of a facet to an instance of an object.
    /// </summary>
    /// <param name="obj">
    /// The object.
    /// </param>
    /// <param name="facetGuid">
    /// The GUID of a facet.
    /// </param>
    /// <param name="context">
    /// Arbitrary context.
    /// </param>
    /// <returns>
    /// An instance of a class implementing <typeparamref name="TFacet"/> that implements the requested facet on the
    /// given object instance, or <see langword="null" /> if no such facet is supported.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="obj"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).
    /// </exception>
    public TFacet GetObjectFacet( object obj, Guid facetGuid, object context )
    {
        Always.RequiresNotNull( obj, nameof( obj ) );

        var objType = obj.GetType();

        // First, try to find name of a directly implemented facet:
        var typeName = FindFacetTypeName( objType, facetGuid );
        // A matching attribute on the concrete type wins over any on its interfaces, even when the
        // named type is empty and the result is null.
        if ( typeName != null )
            return CreateObjectFacet( typeName, obj, context );

        // Now, if not found, also try interface types:
        foreach ( var interfaceType in objType.GetInterfaces() )
        {
            // Interfaces are tried in the order reflection reports them, which is not guaranteed,
            // so two interfaces carrying the same GUID for the same base type may resolve either
            // way.
            typeName = FindFacetTypeName( interfaceType, facetGuid );
            if ( typeName != null )
                return CreateObjectFacet( typeName, obj, context );
        }

        // Null means no attribute on the type or its interfaces matched both the base type and the
        // GUID.
        return null;
    }


    /// <summary>
    /// Gets global unique identifiers (GUIDs) of all facets implemented for an object.
    /// </summary>
    /// <param name="obj">
    /// The object.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="obj"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).</exception>
    public ISet<Guid> GetFacetGuids( object obj )
    {
        Always.RequiresNotNull( obj, nameof( obj ) );

        var objType = obj.GetType();
        // The set from the concrete type is reused as the accumulator, so each call builds a fresh
        // set and duplicates across interfaces collapse.
        var facetGuids = GetTypeFacetGuids( objType );

        // Also add interface types:
        foreach ( var interfaceType in objType.GetInterfaces() )
            facetGuids.UnionWith( GetTypeFacetGuids( interfaceType ) );
        return facetGuids;
    }


    [CanBeNull]
    private string FindFacetTypeName( [NotNull] Type objectType, Guid facetGuid )
    {
        // Inherited attributes count too, so a facet declared on a base class applies to derived
        // classes.
        var facetAttributes = objectType.GetCustomAttributesNotNull<FacetAttribute>( true );
        foreach ( var facetAttribute in facetAttributes )
        {
            // Attributes whose base type name does not resolve give null here and are skipped
            // unless the base type itself is null, which the constructor rules out.
            var baseTypeFromAttribute = Type.GetType( facetAttribute.BaseTypeName );
            // Only attributes written for this provider's base type count, so one class can carry
            // facets for several providers.
            if ( baseTypeFromAttribute != BaseType )
                continue;
            // The GUID string is parsed on every lookup; a malformed string throws a format
            // exception here rather than when the attribute is built.
            if ( new Guid( facetAttribute.FacetGuid ) != facetGuid )
                continue;
            // Found the attribute with the requested GUID
            return facetAttribute.TypeName;
        }

        return null;
    }


    [NotNull]
    private ISet<Guid> GetTypeFacetGuids( [NotNull] Type type )
    {
        var guidSet = new GuidSet();

        // Same filter as the lookup, so the reported GUIDs are exactly those the lookup could
        // match by base type.
        var facetAttributes = type.GetCustomAttributesNotNull<FacetAttribute>( true );
        foreach ( var facetAttribute in facetAttributes )
        {
            var baseTypeFromAttribute = Type.GetType( facetAttribute.BaseTypeName );
            if ( baseTypeFromAttribute != BaseType )
                continue;
            // A malformed GUID string in any matching attribute makes the whole call throw.
            guidSet.Add( new Guid( facetAttribute.FacetGuid ) );
        }

        return guidSet;
    }

}

}
