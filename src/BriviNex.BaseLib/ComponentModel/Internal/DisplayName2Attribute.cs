using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

#region Class DisplayName2Attribute

/// <summary>
/// Specifies the display name for a property, event, or public void method that takes no arguments stored in this
/// attribute. Extended to also provide lowercased display name.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
AttributeTargets.Interface | AttributeTargets.Delegate)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DisplayName2Attribute : DisplayNameAttribute
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
public DisplayName2Attribute()
    :this(string.Empty)
{
}

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="displayName"> The display name. Can be null. </param>
public DisplayName2Attribute(string? displayName)
    : base(displayName)
{
}

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="displayName"> The display name. Can be null. </param>
/// <param name="lowercasedDisplayName"> The lowercased display name. Can be null. </param>
public DisplayName2Attribute(string? displayName, string? lowercasedDisplayName)
    : base(displayName)
{
    _lowercasedDisplayName = lowercasedDisplayName;
}

#endregion // Construction

/// <summary>
/// Gets the lowercased display name which was set in the constructor.
/// This property can be overridden in a derived to provide a run-time attribute that supports localization.
/// </summary>
/// <returns>
/// The lowercased display name.
/// </returns>
[CanBeNull]
public virtual string? LowercasedDisplayName => _lowercasedDisplayName;

/// <summary>
/// Returns whether the value of the given object is equal to the current <see cref="DisplayNameAttribute"/>.
/// </summary>
/// <param name="obj"> The object to test the value equality of. </param>
/// <returns>
/// true if the value of the given object is equal to that of the current; otherwise, false.
/// </returns>
[MustUseReturnValue]
public override bool Equals(object? obj)
{
    if (ReferenceEquals(obj, this))
    {
        return true;
    }

    // DisplayNameAttribute.Equals compares DisplayName first, so instances with different display
    // names fail here before the lowercased name is looked at.
    if (!base.Equals(obj))
    {
        return false;
    }

    // A plain DisplayNameAttribute can pass the base check but is rejected here.
    var other = obj as DisplayName2Attribute;
    if (other is null)
    {
        return false;
    }

    // Ordinal and null-sensitive. A null lowercased name does not equal an empty one.
    return string.Equals(LowercasedDisplayName, other.LowercasedDisplayName, StringComparison.Ordinal);
}

/// <summary>
/// Returns the hash code for this instance.
/// </summary>
/// <returns> A hash code for the current <see cref="DisplayNameAttribute"/>. </returns>
[MustUseReturnValue]
public override int GetHashCode()
{
    // Only the display name feeds the hash. Instances that are equal also share DisplayName, so
    // equal instances still hash alike.
    return base.GetHashCode();
}

/// <summary>
/// When overridden in a derived class, indicates whether the value of this instance is the default value for the derived class.
/// </summary>
/// <returns> true if this instance is the default attribute for the class; otherwise, false. </returns>
public override bool IsDefaultAttribute()
{
    // Default has an empty display name and a null lowercased name. For example, new
    // DisplayName2Attribute("", "") is not default, because "" differs from null.
    return Equals(Default);
}

/// <summary>
/// Gets the lowercased display name, without applying localization.
/// </summary>
/// <value>
/// The lowercased display name.
/// </value>
[CanBeNull]
protected string? LowercasedDisplayNameValue
{
    // Raw field access. Equals reads the virtual LowercasedDisplayName instead, so an override
    // there takes precedence over this value in comparisons.
    get { return _lowercasedDisplayName; }
    set { _lowercasedDisplayName = value; }
}

/// <summary>
/// Gets the default value of the attribute.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly DisplayName2Attribute Default = new DisplayName2Attribute();

/// <summary>
/// The lowercased display name.
/// </summary>
[CanBeNull]
private string? _lowercasedDisplayName;

} // public class DisplayName2Attribute

#endregion // Class DisplayName2Attribute

} // namespace BriviNex.BaseLib.ComponentModel
