using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;

using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Provides a member name editor for the Arguments property.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ArgumentsMemberPathEditor2 : MemberPathEditor2
{

protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
{
    if (provider == null)
    {
        return null;
    }

    // Try to get edit service from the context...
    IWindowsFormsEditorService editorService = GetAndRememberEditorService(provider);
    // ...or, use the simple editor.
    if (editorService == null)
    {
        // Without an editor service the base editor handles the value.
        return base.UnsafeEditValue(context, provider, value);
    }

    // Determine the Arguments Type
    ISet<Type> argumentsTypes = null;
    // The argument types come from an "ArgumentsTypes" property found through the provider; if
    // none is found, the base editor handles the value.
    DesignUtilities.FindPropertyValueInContext(provider, "ArgumentsTypes", ref argumentsTypes);
    if (argumentsTypes == null)
        return base.UnsafeEditValue(context, provider, value);

    // Only the argument types and public instance binding flags matter here; the member list is
    // built from the types, so target, source and extender inputs stay null.
    var factory = new ArgumentsMemberPathEditorFactory(
        targetObject: null,
        sourceObject: null,
        extenderProvider: null,
        extenderEventProvider: null,
        objectType: null,
        bindingFlags: BindingFlags.Instance | BindingFlags.Public,
        argumentsTypes: argumentsTypes
    );

    return ShowInput(editorService, value, factory);
}

}

}
