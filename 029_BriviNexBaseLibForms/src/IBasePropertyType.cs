using System;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Interface for reporting of a property type.
/// </summary>
/// <seealso cref="MemberInputForm"/>
[ComVisible(false)]
public interface IBasePropertyType
{
    /// <summary>
    /// Gets the <see cref="PropertyInfo.PropertyType"/>.
    /// </summary>
    /// <value>
    /// The property type.
    /// </value>
    [CanBeNull]
    Type BasePropertyType
    {
        // May be null when there is no property type to report.
        get;
    }
}
