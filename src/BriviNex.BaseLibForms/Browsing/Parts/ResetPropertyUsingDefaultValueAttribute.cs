using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// Indicates whether the value of this property needs to be reset to its default value during window initialisation.
/// </summary>
/// <example>
/// <para>
/// How to use the <see cref="ResetPropertyUsingDefaultValueAttribute"/> attribute to set the default properties of the class:
/// </para>
/// <code language="cs"><![CDATA[
/// public class Class1
/// {
///
///    [ResetPropertyUsingDefaultValue(false)]
///	   [RefreshProperties(RefreshProperties.All)]
///    public bool opa
///    {
///       get
///       {
///          return this.opainternal;
///       }
///       set
///       {
///          this.opainternal = value;
///       }
///    }
/// }
///     // Get the collection of properties.
///     PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(componentDesigner.Component);
/// ]]></code>
/// </example>
[AttributeUsage(AttributeTargets.All)]
[ComVisible(false)]
public sealed class ResetPropertyUsingDefaultValueAttribute : Attribute
{
    /// <summary>
    /// Value indicating that the property is reset.
    /// </summary>
    [NotNull]
    public static readonly ResetPropertyUsingDefaultValueAttribute Yes = new ResetPropertyUsingDefaultValueAttribute(true);

    /// <summary>
    /// Alternative value.
    /// </summary>
    [NotNull]
    public static readonly ResetPropertyUsingDefaultValueAttribute No = new ResetPropertyUsingDefaultValueAttribute(false);

    /// <summary>
    /// Default value.
    /// </summary>
    [NotNull]
    public static readonly ResetPropertyUsingDefaultValueAttribute Default = Yes;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ResetPropertyUsingDefaultValueAttribute(bool reset)
    {
        // Reset is the only state, and Equals and GetHashCode use it alone, so two instances with
        // the same flag compare equal.
        _reset = reset;
    }

    /// <summary>
    /// True- property need to be reset for every window creation.
    /// </summary>
    public bool Reset => _reset;

    /// <summary>
    /// Determines whether the specified object is an attribute with the same <see cref="Reset"/> value.
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        // A reference check first, so comparing an instance with itself returns at once.
        if (obj == this)
        {
            return true;
        }
        var other = obj as ResetPropertyUsingDefaultValueAttribute;

        return (other != null) && (other.Reset == _reset);
    }

    /// <summary>
    /// Default override of its base class.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        return _reset.GetHashCode();
    }

    /// <summary>
    /// Determines whether this instance is equal to the default value.
    /// </summary>
    public override bool IsDefaultAttribute()
    {
        // Yes is the default, so only attributes constructed with true report themselves as
        // default.
        return Equals(Default);
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool _reset;
}

}
