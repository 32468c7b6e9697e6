using System;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Attribute used to set a GUID for a property.
/// </summary>
[AttributeUsage(AttributeTargets.Property), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class PropertyGuidAttribute: Attribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyGuidAttribute"/> class with the
    /// GUID set to a newly generated value.
    /// </summary>
    public PropertyGuidAttribute()
    {
        // Each attribute created with the parameterless constructor gets a new value, so two such
        // instances never share a GUID.
        this.Guid = Guid.NewGuid();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyGuidAttribute"/> class.
    /// </summary>
    /// <param name="guid">A  System.Guid  that  represents the GUID to associate with the property.</param>
    public PropertyGuidAttribute(Guid guid)
    {
        // The given value is stored as is; Guid.Empty is accepted.
        this.Guid = guid;
    }

    /// <summary>
    /// Gets the  System.Guid  that  represents the globally-unique identifier (GUID)
    /// for this property.
    /// </summary>
    /// <value>
    /// A  System.Guid  that  represents the GUID for this property.
    /// </value>
    public Guid Guid { get; }
}

}
