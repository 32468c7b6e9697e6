using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Provides property or field names as a collection of values that can be selected in a drop-down list.
/// </summary>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PropertyOrFieldStandardNamesConverter : StringConverter
{
    /// <summary>
    /// Gets a collection of standard value objects for a type, using the specified context.
    /// </summary>
    /// <param name="context">
    /// An <see cref="ITypeDescriptorContext" /> object that provides a formatting context.
    /// Its instance determines the type whose property and field names are returned.
    /// </param>
    [ItemCanBeNull]
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        Always.RequiresNotNull(context, nameof(context));

        // Names come from the runtime type of the edited instance, not from the type of the
        // property being edited.
        object instance = context.Instance;
        // Without an instance no collection is returned, and the grid shows no list.
        if (instance == null)
            return null;
        return new StandardValuesCollection(
            NamedValues.GetPropertyOrFieldNamedValues(instance.GetType()).Names.ToList());
    }

    /// <summary>
    /// Gets a value indicating whether this object supports a standard set of values that can be picked from a list.
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        Always.RequiresNotNull(context, nameof(context));

        // Always true, even when no values can be produced. Exclusivity is not overridden, so free
        // text stays allowed.
        return true;
    }
}
}
