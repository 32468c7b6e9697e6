using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Reflection.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="PropertyInfo"/>.
    /// </summary>
    [ComVisible(false)]
    public static class PropertyInfoExtension
    {
        /// <summary>
        /// Gets value indicating whether given property is static.
        /// </summary>
        /// <param name="propertyInfo">Property being <b>this</b> in this extension method.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsStatic([NotNull] this PropertyInfo propertyInfo)
        {
            ContractUtils.RequiresNotNull(propertyInfo, "propertyInfo");
            MethodInfo setMethod = propertyInfo.GetSetMethod(true);
            // Both accessors of one property share the same static-ness, so either one answers the
            // question. These overloads return public and non-public accessors, so any setter or
            // getter serves.
            return (setMethod != null) ? setMethod.IsStatic : propertyInfo.GetGetMethod(true).IsStatic;
        }

        /// <summary>
        /// Gets the designer serialization visibility of the property, given by its (possibly inherited)
        /// <see cref="System.ComponentModel.DesignerSerializationVisibilityAttribute"/>.
        /// </summary>
        /// <param name="propertyInfo">Property being <b>this</b> in this extension method.</param>
        /// <returns>The visibility from the attribute, or <see cref="System.ComponentModel.DesignerSerializationVisibility.Visible"/> without it.</returns>
        public static System.ComponentModel.DesignerSerializationVisibility GetDesignerSerializationVisibility([NotNull] this PropertyInfo propertyInfo)
        {
            ContractUtils.RequiresNotNull(propertyInfo, "propertyInfo");
            var attribute = (System.ComponentModel.DesignerSerializationVisibilityAttribute)Attribute.GetCustomAttribute(
                propertyInfo, typeof(System.ComponentModel.DesignerSerializationVisibilityAttribute), true);
            return (attribute ?? System.ComponentModel.DesignerSerializationVisibilityAttribute.Default).Visibility;
        }

    }
}
