using System;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reflection.Extensions
{

/// <summary>
/// Extension methods for <see cref="FieldInfo"/> class.
/// </summary>
[ComVisible(false)]
public static class FieldInfoExtension
{

#region Extension Methods

    /// <summary>
    /// Returns a value indicating whether the field is both public and has a public declaring type.
    /// </summary>
    /// <param name="fieldInfo"> The <see cref="FieldInfo"/> to work with. </param>
    /// <returns>
    /// <b>true</b> if the field is both public and has a public declaring type; otherwise <b>false</b>.
    /// </returns>
    public static bool IsPublicSurface([NotNull] this FieldInfo fieldInfo)
    {
        Always.RequiresNotNull(fieldInfo, nameof(fieldInfo));

        // The declaring type counts as public when it is visible outside its assembly, including a
        // public nested type whose enclosing types are public.
        return fieldInfo.Attributes.HasFlag(FieldAttributes.Public) && fieldInfo.DeclaringType.IsVisible;
    }

    /// <summary>
    /// Returns the raw constant value of the field.
    /// </summary>
    /// <param name="fieldInfo"> The <see cref="FieldInfo"/> to work with. </param>
    /// <param name="value"> When this method returns, contains the value associated with the constant value of the field or <b>null</b> in case of error. This parameter is passed uninitialized. </param>
    /// <returns>
    /// When this method succeeds, returns <b>null</b>; when error occurs, returns the exception that describes the error.
    /// </returns>
    [CanBeNull]
    public static Exception TryGetRawConstantValue([NotNull] this FieldInfo fieldInfo, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(fieldInfo, nameof(fieldInfo));

        // Every exception is caught and returned, so a caller never sees a throw from the constant
        // lookup; value is null on every failure path.
        try
        {
            value = fieldInfo.GetRawConstantValue();
            return null;
        }
        catch (Exception exception)
        {
            value = null;
            return exception;
        }
    }

#endregion

}

}
