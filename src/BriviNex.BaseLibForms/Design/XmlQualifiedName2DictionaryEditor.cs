/*
 * Configures a collection editor for an XmlQualifiedName2Dictionary whose entries are pairs of
 * qualified names. Editing works on a copy made by CloneValue, and new rows start as pairs of
 * default-constructed names. Each row is labelled by its key. SetItems writes the edited rows back
 * by emptying the target dictionary and adding every pair again in list order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Collections;

namespace BriviNex.BaseLib.Forms.Design
{
/// <summary>Editor for the <see cref="BriviNex.BaseLib.Xml.Collections.XmlQualifiedName2Dictionary"/>.</summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class XmlQualifiedName2DictionaryEditor : CollectionEditor2
{

#region Construction

/// <summary>Creates an instance of the class</summary>
public XmlQualifiedName2DictionaryEditor()
    : base(typeof(XmlQualifiedName2Dictionary))
    {
    // Cloning is enabled, so CloneValue below decides how the copy is made. Ordering is turned off
    // because the rows are written back as dictionary entries.
    Parameters.AttemptToClone = true;
    CollectionEditable = true;
    HorizontalSplitWidth = 300;
    Parameters.SizeFactorName = "Wide";
    Parameters.SupportOrdering = false;
    Parameters.Title = "XML Qualified Name Dictionary Editor";
    }

#endregion


#region Protected Methods

/// <summary>
///   Creates a clone of the specified value.
/// </summary>
protected override object CloneValue(object editValue)
{
    XmlQualifiedName2Dictionary value = editValue as XmlQualifiedName2Dictionary;
    if (value is not null)
    {
        // The copy constructor gives the editor a separate dictionary, so changes stay off the
        // original until SetItems applies them.
        return new XmlQualifiedName2Dictionary(value);
    }
    return base.CloneValue(editValue);
}

/// <summary>
///   Creates an instance.
/// </summary>
protected override object CreateInstance(Type itemType)
{
    Always.RequiresNotNull(itemType, "itemType");
    // Only the pair type offered by CreateNewItemTypes is accepted. Any other type fails this
    // check.
    Always.Requires(itemType == typeof(KeyValuePair<XmlQualifiedName2, XmlQualifiedName2>), "itemType");

    return new KeyValuePair<XmlQualifiedName2, XmlQualifiedName2>(new XmlQualifiedName2(), new XmlQualifiedName2());
}

/// <summary>
///   Creates types availabe for edited collection.
/// </summary>
[ItemNotNull]
protected override Type[] CreateNewItemTypes()
{
    return new Type[]
        {
        typeof(KeyValuePair<XmlQualifiedName2, XmlQualifiedName2>)
        };
}

/// <summary>
///   Gets display text for the item.
/// </summary>
[NotNull]
protected override string GetDisplayText([NotNull] object value)
{
    Always.RequiresNotNull(value, "value");
    // The cast assumes every item is a name pair, and only the key's text is shown.
    return ((KeyValuePair<XmlQualifiedName2, XmlQualifiedName2>) value).Key.ToString();
}

protected override object SetItems(object editValue, [ItemNotNull] object[] value)
{
    Always.RequiresAllNotNull(value, "value");
    // If editValue is not an XmlQualifiedName2Dictionary, nothing is written and it is returned
    // unchanged.
    XmlQualifiedName2Dictionary items = editValue as XmlQualifiedName2Dictionary;
    if (items is not null)
        {
        // Clearing first makes the dictionary hold exactly the edited rows. A row removed in the
        // editor is dropped, and each remaining one is added back.
        items.Clear();
        foreach (KeyValuePair<XmlQualifiedName2, XmlQualifiedName2> item in value)
            {
                XmlQualifiedName2 key = item.Key;
                items.Add(key, item.Value);
            }
        }
    // The same instance is returned, now refilled in place.
    return editValue;
}

#endregion

}
}
