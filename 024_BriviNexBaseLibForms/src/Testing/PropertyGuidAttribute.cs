/*
 * Marks a property with a guid, either one supplied by the caller or a freshly generated one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{

[AttributeUsage(AttributeTargets.Property)]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public sealed class PropertyGuidAttribute : Attribute
{

    /// <summary>
    /// This constructor calls Guid.NewGuid, so the guid differs each time the attribute is
    /// instantiated, including each reflection lookup of it. Pass a guid explicitly when it must
    /// stay stable.
    /// </summary>
    public PropertyGuidAttribute()
        : this(Guid.NewGuid())
    { }

    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
    public PropertyGuidAttribute(Guid guid)
    {
        this.Guid = guid;
    }

    public Guid Guid { get; private set; }

}

}
