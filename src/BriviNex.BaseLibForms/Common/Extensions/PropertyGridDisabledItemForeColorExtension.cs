using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// The <see cref="PropertyGrid"/> DisabledItemForeColor property, where the Windows Forms implementation has it
    /// (Mono's has not; its grid then keeps drawing disabled items in gray).
    /// </summary>
    internal static class PropertyGridDisabledItemForeColorExtension
    {
        /// <summary>
        /// Gets the color of the text of disabled items (<see cref="SystemColors.GrayText"/> where the grid cannot
        /// change it).
        /// </summary>
        public static Color GetDisabledItemForeColor([NotNull] this PropertyGrid propertyGrid) =>
            DisabledItemForeColorProperty is null
                ? SystemColors.GrayText
                : (Color)DisabledItemForeColorProperty.GetValue(propertyGrid, null);

        /// <summary>
        /// Sets the color of the text of disabled items, where the grid can change it.
        /// </summary>
        public static void SetDisabledItemForeColor([NotNull] this PropertyGrid propertyGrid, Color value) =>
            DisabledItemForeColorProperty?.SetValue(propertyGrid, value, null);

        [CanBeNull]
        private static readonly PropertyInfo DisabledItemForeColorProperty =
            typeof(PropertyGrid).GetProperty("DisabledItemForeColor", typeof(Color));
    }
}
