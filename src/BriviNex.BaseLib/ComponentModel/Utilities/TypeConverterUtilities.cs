using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection;

namespace BriviNex.BaseLib.ComponentModel.Utilities;

/// <summary>
/// Provides utility expose methods for TypeConverter.
/// </summary>
[ComVisible(false)]
public static class TypeConverterUtilities
{
    /// <summary>
    /// Tries to auto-expand an object that is about to be returned from <b>TypeConverter.CreateInstance()</b>.
    /// </summary>
    /// <param name="context">
    /// Context to apply to the auto-expanding operation; may be null.
    /// </param>
    /// <param name="value">
    /// Object to auto-expand; may not be null.
    /// </param>
    /// <param name="autoExpandedObjects">
    /// Set of objects that have already been auto-expanded.
    /// </param>
    /// <remarks>
    /// <para>
    /// The auto-expanding is performed only if <paramref name="context"/> is not null
    /// and <paramref name="value"/> is not yet known to <paramref name="autoExpandedObjects"/> set.
    /// The <b>Expanded</b> property of the <paramref name="context"/> object is then set, if it exists.
    /// </para>
    /// <para>
    /// If both these conditions are indeed satisfied, The object <paramref name="value"/> itself is added to the set
    /// <paramref name="autoExpandedObjects"/>, to prevent future auto-expands of the same object.
    /// </para>
    /// <para>
    /// Following code is suitable as implementation of <b>TypeConverter.CreateInstance()</b>:
    /// </para>
    /// <code language="csharp">
    /// if (propertyValues == null)
    /// {
    /// throw new ArgumentNullException("propertyValues");
    /// }
    ///
    /// object result = CreateMyModifiedThing(propertyValues);
    ///
    /// TypeConverterUtilities.AutoExpand(context, result, ms_AutoExpandedObjects);
    ///
    /// return result;
    /// </code>
    /// </remarks>
    public static void AutoExpand([CanBeNull] ITypeDescriptorContext? context, [NotNull] object value,
        [ItemNotNull, NotNull] HashSet<object> autoExpandedObjects)
    {
        // The value is needed even when context is null, because it is the key for the set of
        // expanded objects.
        Always.RequiresNotNull(value);
        // A set holding null items is rejected, matching the non-null contract on its items.
        Always.RequiresAllNotNull(autoExpandedObjects);

        // Each object is expanded at most once, so a user who later collapses the node is not
        // forced open again.
        if (context == null || autoExpandedObjects.Contains(value))
        {
            return;
        }
        // Found by name through reflection, because the context types do not share an interface
        // exposing Expanded. Contexts without this property are not changed.
        var propertyInfo = context.GetType().GetProperty("Expanded");
        if (propertyInfo != null)
        {
            // SetValue throws if Expanded exists but has no setter or is not a bool.
            propertyInfo.SetValue(context, true, null);
        }
        // Recorded even when no Expanded property was found, so the lookup is not repeated for the
        // same value.
        autoExpandedObjects.AddNew(value);
    }
}
