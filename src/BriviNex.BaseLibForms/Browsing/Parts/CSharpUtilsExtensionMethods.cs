/*
 * Resets an object's properties to the values of their DefaultValueAttribute by reflection, skips
 * properties whose last ResetPropertyUsingDefaultValueAttribute has Reset set to false, and
 * returns how many properties it changed.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
internal static class CSharpUtilsExtensionMethods
{

#region Public Methods

    /// <summary>
    /// With initInheritedProperties false, only properties declared on the runtime type itself are
    /// considered, and attributes are looked up without inheritance. With it true, inherited
    /// properties are included and attributes are searched up the hierarchy.
    /// </summary>
    public static int ResetPropertiesUsingDefaultAttributes(
        [NotNull] this object o,
        bool initInheritedProperties = false)
    {
        int result = 0;
        Type objectType = o.GetType();
        // NonPublic is included, so private and protected properties with a DefaultValueAttribute
        // are reset as well.
        PropertyInfo[] props = objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (PropertyInfo prop in props)
        {
            if ((initInheritedProperties || ((prop.DeclaringType != null) && (prop.DeclaringType == objectType))))
            {
                bool resetPropertyEnabled = true;
                var resetAttributes = prop.GetCustomAttributes(
                    typeof(ResetPropertyUsingDefaultValueAttribute), initInheritedProperties);
                if (resetAttributes.Length > 0)
                {
                    // When several attributes come back, the last one in the returned array
                    // decides.
                    var resetAttribute = resetAttributes[resetAttributes.Length - 1] as ResetPropertyUsingDefaultValueAttribute;
                    if ((resetAttribute != null) && (!resetAttribute.Reset))
                        resetPropertyEnabled = false;
                }
                if (resetPropertyEnabled)
                {
                    var attribs = prop.GetCustomAttributes(typeof(DefaultValueAttribute), initInheritedProperties);
                    if (attribs.Length > 0)
                    {
                        var a = attribs[attribs.Length - 1] as DefaultValueAttribute;
                        // A null default value, a property without a setter, or a current value
                        // already equal to the default leaves the property alone. For example,
                        // DefaultValue(0) on an int property that holds 5 sets it to 0 and adds
                        // one to the count.
                        if ((a != null) && (a.Value != null) && prop.CanWrite && (!a.Value.Equals(
                            prop.GetValue(o, BindingFlags.GetProperty, null, null, null))))
                        {
                            prop.SetValue(o, a.Value, BindingFlags.SetProperty, null, null, null);
                            result++;
                        }
                    }
                }
            }
        }
        return result;
    }
#endregion

}

}
