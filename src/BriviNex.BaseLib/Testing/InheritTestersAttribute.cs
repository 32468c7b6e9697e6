using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that specifies whether testers will be inherited for a type.
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
[ComVisible(false)]
public sealed class
    InheritTestersAttribute : Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary> 
    /// <param name="inherit">if set to <c>true</c>, testers will be inherited for this type.</param>
    public InheritTestersAttribute(bool inherit)
    {
        // The attribute itself is not inherited (Inherited = false), so a derived type does not
        // take on its base's choice.
        Inherit = inherit;
    }

    public bool Inherit { get; }
}
}
