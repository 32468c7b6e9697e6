using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNexBaseLibAnnotations = BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// Implements <see cref="IFacetProvider{TFacet}"/> interface by returning objects based on the <see cref="FacetAttribute"/>.
/// </summary>
/// <typeparam name="TFacet">The common base type for all facets.</typeparam>
[System.Runtime.InteropServices.ComVisible(false)]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AttributedFacetProvider<TFacet> : IFacetProvider<TFacet>
where TFacet : class
{
/// <summary>
/// Initializes a new instance of the <see cref="AttributedFacetProvider{TFacet}"/> class using base type of <typeparamref name="TFacet"/> as the base type.
/// </summary>
public AttributedFacetProvider() : this(typeof(TFacet))
{
    // Delegation
}

/// <summary>
/// Initializes a new instance of the <see cref="AttributedFacetProvider{TFacet}" /> class.
/// </summary>
/// <param name="baseType">The base type of all facets.</param>
public AttributedFacetProvider([NotNull] Type baseType)
{
    // BaseType must not be null; the parameterless constructor passes typeof(TFacet).
    Always.RequiresNotNull(baseType, nameof(baseType));

    BaseType = baseType;

}

/// <summary>
/// Creates an instance of a facet, given object and facet name.
/// </summary>
/// <param name="facetTypeName">The name of the type of the facet.</param>
/// <param name="obj">The object.</param>
/// <returns>
/// The newly created facet.
/// </returns>
[CanBeNull]
private static TFacet CreateObjectFacet([NotNull] string facetTypeName, [NotNull] object obj)
{
    // A missing or empty type name yields no facet instead of an exception.
    if (string.IsNullOrEmpty(facetTypeName))
        return null;
    // Unlike the attribute lookups below, an unresolvable name throws here rather than returning
    // null.
    Type facetType = Type.GetType(facetTypeName, true);
    // The facet type needs a public constructor that takes the target object. It must also be
    // assignable to TFacet, or the cast throws.
    return (TFacet)Activator.CreateInstance(facetType, obj); // Can be null here, which is perfectly fine.

}

/// <summary>
/// Gets the base type of all facets.
/// </summary>
[NotNull]
public Type BaseType { get; }

/// <summary>
/// Gets a facet given an object and an GUID.
/// </summary>
/// <param name="obj">The object.</param>
/// <param name="facetGuid">The GUID.</param>
/// <param name="context">Context further specifying the object state; facets declared by attributes do not depend on it.</param>
/// <returns>
/// The newly created facet.
/// </returns>
public TFacet GetObjectFacet(object obj, Guid facetGuid, object? context = null)
{
    Always.RequiresNotNull(obj, nameof(obj));

    Type objType = obj.GetType();
    // The object's own type is searched before its interfaces, including attributes inherited from
    // base classes, and the first match wins.
    string? facetTypeName = FindFacetTypeName(objType, facetGuid);
    if (facetTypeName != null)
        return CreateObjectFacet(facetTypeName, obj);
    Type[] interfaces = objType.GetInterfaces();
    // Interface order comes from GetInterfaces. If two interfaces declare the same GUID, which one
    // wins is not fixed.
    foreach (Type interfaceType in interfaces)
    {
        facetTypeName = FindFacetTypeName(interfaceType, facetGuid);
        if (facetTypeName != null)
            return CreateObjectFacet(facetTypeName, obj);

    }
    return null;

}

/// <summary>
/// Gets the GUIDs of facets that can be obtained for a given object.
/// </summary>
/// <param name="obj">The object to get the supported facet GUIDs of.</param>
/// <returns>
/// An a <see cref="ISet{Guid}" /> interface representing the list of available facet GUIDs.
/// </returns>
public ISet<Guid> GetFacetGuids(object obj)
{
    Always.RequiresNotNull(obj, nameof(obj));

    Type objType = obj.GetType();
    // Each call creates a fresh set, so merging the interfaces' GUIDs into it stays local.
    // Duplicate GUIDs collapse into one entry.
    ISet<Guid> guids = GetTypeFacetGuids(objType);
    Type[] interfaces = objType.GetInterfaces();
    foreach (Type interfaceType in interfaces)
    {
        guids.UnionWith(GetTypeFacetGuids(interfaceType));
    }
    return guids;

}

/// <summary>
/// Finds the name of the type of the facet, given a C# type of a target object and a facet GUID.
/// </summary>
/// <param name="objectType">The type of the target object.</param>
/// <param name="facetGuid">The wanted facet GUID.</param>
/// <returns>
/// The facet type name, or <c>null</c> if not found.
/// </returns>
[CanBeNull]
private string? FindFacetTypeName([NotNull] Type objectType, Guid facetGuid)
{
    IEnumerable<FacetAttribute> attributes = objectType.GetCustomAttributesNotNull<FacetAttribute>(true);
    foreach (FacetAttribute attribute in attributes)
    {
        // This lookup does not throw: an unresolvable base type name yields null, which never
        // equals BaseType, so the attribute is skipped. Types match only when they are identical,
        // not when one is assignable to the other.
        Type baseType = Type.GetType(attribute.BaseTypeName);
        if (baseType != BaseType)
            continue;
        Guid guid = new Guid(attribute.FacetGuid);
        if (guid == facetGuid)
            return attribute.TypeName;
    }
    return null;
}

/// <summary>
/// Gets the GUIDs of facets for a given type.
/// </summary>
/// <param name="type">A C# type.</param>
/// <returns>
/// An a <see cref="ISet{Guid}" /> interface representing the list of available facet GUIDs.
/// </returns>
[NotNull]
private ISet<Guid> GetTypeFacetGuids([NotNull] Type type)
{
    GuidSet guids = new GuidSet();
    IEnumerable<FacetAttribute> attributes = type.GetCustomAttributesNotNull<FacetAttribute>(true);
    foreach (FacetAttribute attribute in attributes)
    {
        // This uses the same base type filter as FindFacetTypeName, so both methods see the same
        // set of attributes.
        Type baseType = Type.GetType(attribute.BaseTypeName);
        if (baseType != BaseType)
            continue;
        guids.Add(new Guid(attribute.FacetGuid));
    }
    return guids;
}


}

} // namespace BriviNex.BaseLib.Facets
