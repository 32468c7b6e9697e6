using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Xml.Linq.Extensions;
using BriviNex.BaseLib.Xml.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Serialization.Mvp;
using BriviNex.BaseLib.Xml.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Extension methods for IList.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class IListExtension
{
    #region Extension methods

/// <summary>
/// Adds a new item to the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static void AddNew<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] T item)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(item);
    // Equality here uses the list's Contains, so an equal but distinct object also counts as a
    // duplicate and is rejected.
    Always.Requires(!list.Contains(item), "The item already exists in the list.");
    AddWithCheck(list, item);
}

/// <summary>
/// Adds a new item reference to the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static void AddNewReference<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);
    // Checks by reference, so an equal but separate object is accepted, and null is allowed but
    // may appear only once.
    Always.Requires(!list.ContainsReference(item), "The item reference already exists in the list.");
    AddReferenceWithCheck(list, item);
}

/// <summary>
/// Adds an item to the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static void AddWithCheck<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] T item)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(item);
    list.Add(item);
}


/// <summary>
/// Adds an item reference to the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static void AddReferenceWithCheck<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);
    list.Add(item);
}

/// <summary>
/// Returns the first item from the list, while removing the item from the list. The list can contain nulls.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <returns></returns>
[CanBeNull]
public static T ConsumeFirst<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list)
{
    Always.RequiresNotNull(list);

    // Unlike TryConsumeFirst, an empty list is an error here; a stored null is returned as a valid
    // item.
    if (!list.TryConsumeFirst(out var item))
        throw new InvalidOperationException("Attempt to consume first item from an empty list.").SetErrorId("BriviNex.{E0910E7E}");

    return item;
}

/// <summary>
/// Returns the first item from the list, while removing the item from the list. The list can contain nulls.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <returns></returns>
[CanBeNull]
public static T Deserialize<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list)
{
    Always.RequiresNotNull(list);

    return Deserialize(list, "");
}

/// <summary>
/// Returns the first item from the list, while removing the item from the list. The list can contain nulls.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="name"></param>
/// <returns></returns>
[CanBeNull]
public static T Deserialize<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] string name)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(name);

    // An empty name leaves out the "Expected:" prefix, so the message reads only "Deserialization
    // past an end of the list."
    if (!list.TryConsumeFirst(out var item))
        throw new SerializationException((name.IsEmpty() ? "" : "Expected: " + name + ". ")
            + "Deserialization past an end of the list.").SetErrorId("BriviNex.{05348F9C}");

    return item;
}

/// <summary>
/// Returns the first item from the list, while removing the item from the list. The list can not contain nulls.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <returns></returns>
[NotNull]
public static T DeserializeNotNull<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list)
{
    // Every item is checked for null up front, which walks the whole list before one item is
    // removed.
    Always.RequiresAllNotNull(list);

    return Deserialize(list);
}

/// <summary>
/// Returns the first item from the list, while removing the item from the list. The list can not contain nulls.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="name"></param>
/// <returns></returns>
[NotNull]
public static T DeserializeNotNull<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] string name)
{
    Always.RequiresAllNotNull(list);
    Always.RequiresNotNull(name);

    return Deserialize(list, name);
}

/// <summary>
/// Returns an index of the specified item in the list, or -1 if the item reference is not found.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
/// <returns></returns>
[MustUseReturnValue, Pure]
public static int IndexOfReference<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);

    // ReferenceEquals is used so overridden Equals on T is ignored; two nulls match, so a null
    // item finds the first null slot.
    return list.FindIndex(arg => ReferenceEquals(arg, item));
}

/// <summary>
/// Removes all items that match the the specified predicate.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="predicate"></param>
public static int RemoveAll<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] System.Predicate<T> predicate)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(predicate);

    var countRemoved = 0;
    // Walking backwards keeps the indexes still to be visited valid after each RemoveAt; for [a,
    // b, a] removing a visits 2, 1, 0 and removes two.
    for (var index = list.Count - 1; index >= 0; index--)
    {
        if (predicate(list[index]))
        {
            list.RemoveAt(index);
            countRemoved++;
        }
    }
    return countRemoved;
}

/// <summary>
/// Removes all items that match the the specified item.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static int RemoveAll<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);
  
    var countRemoved = 0;
    // Each Remove call searches from the start again, so removing k matches from a list of n items
    // costs about k times n.
    while (list.Remove(item))
    {
        countRemoved++;
    }
    return countRemoved;
}

/// <summary>
/// Searches for an element that matches the conditions defined by the specified predicate,
/// and removes the first element if it is found.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="predicate"></param>
public static bool Remove<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] System.Predicate<T> predicate)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(predicate);

    // The lambda wraps Predicate<T> so it can be passed to a FindIndex that does not take that
    // delegate type directly.
    var index = list.FindIndex(arg => predicate(arg));
    if (index == -1)
        return false;

    list.RemoveAt(index);
    return true;
}

/// <summary>
/// Removes an existing item reference from the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static void RemoveExistingReference<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);
    // Fails when no slot holds this exact reference; an equal but distinct object does not count.
    Always.Requires(list.ContainsReference(item), "Attempt to remove non-existing item reference from a list.");
    RemoveReference(list, item);
}

/// <summary>
/// Removes the first occurrence of a specific item reference from the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static bool RemoveReference<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);

    var index = list.IndexOfReference(item);
    if (index < 0)
        return false;

    list.RemoveAt(index);
    return true;
}

/// <summary>
/// Adds the specified item to the list, if the item is not already there.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static void SafeAddNew<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] T item)
{
    Always.RequiresAllNotNull(list);
    Always.RequiresNotNull(item);
    // Repeats the duplicate check that AddNew also makes, so an item already present is skipped
    // quietly instead of failing.
    TryAddNew(list, item).Ignore();
}

/// <summary>
/// Returns the first item from the list, or a default value if the list is empty.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <returns></returns>
[CanBeNull]
public static T SafeFirst<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list)
{
    Always.RequiresNotNull(list);

    // An empty list and a list whose first item is default look the same to the caller.
    return list.Count == 0 ? default : list[0];
}

/// <summary>
/// Sets the item at the specified index, or adds it to the list if the index is the list size.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="index"></param>
/// <param name="item"></param>
/// <returns></returns>
public static bool SetAtOrAdd<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, int index, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);
    // An index equal to Count is allowed and means append; anything above Count or below zero is
    // rejected.
    Always.Requires<ArgumentOutOfRangeException>(0 <= index && index <= list.Count, nameof(index));

    // Returns false when an existing slot was overwritten and true only when the list grew.
    if (index < list.Count)
    {
        list[index] = item;
        return false;
    }

    list.Add(item);
    return true;
}

/// <summary>
/// Adds the specified item to the list, if the item is not already there.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static bool TryAddNew<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list, [NotNull] T item)
{
    Always.RequiresAllNotNull(list);
    Always.RequiresNotNull(item);

    // After this check AddNew runs Contains again, so each add searches the list twice.
    if (list.Contains(item))
        return false;

    list.AddNew(item);
    return true;
}

/// <summary>
/// Adds a new reference item reference to the list, if the item is not already there.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
public static bool TryAddNewReference<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] T item)
{
    Always.RequiresNotNull(list);

    // AddNewReference checks the reference again, so the precondition there always holds on this
    // path.
    if (list.ContainsReference(item))
        return false;

    list.AddNewReference(item);
    return true;
}

/// <summary>
/// Adds all the given items to the list, if the item that does not exist yet.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="source"></param>
public static void TryAddNewNotNullRange<T>([ItemNotNull, NotNull] this System.Collections.Generic.IList<T> list, [ItemNotNull, NotNull] System.Collections.Generic.IEnumerable<T> source)
{
    Always.RequiresAllNotNull(list);
    Always.RequiresNotNull(source);

    // Duplicates within source are also skipped, since each earlier add is already in the list.
    foreach (var item in source)
        list.TryAddNew(item);
}

/// <summary>
/// Returns the first item from the list if possible, while removing the item from the list.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="list"></param>
/// <param name="item"></param>
/// <returns></returns>
public static bool TryConsumeFirst<T>([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<T> list, [CanBeNull] out T item)
{
    Always.RequiresNotNull(list);

    if (list.Count == 0)
    {
        item = default;
        return false;
    }

    // RemoveAt(0) shifts every remaining item, so draining a list of n items this way costs about
    // n squared moves.
    item = list[0];
    list.RemoveAt(0);
    return true;
}

/// <summary>
/// Deserializes an object from the XML in the first item of the string list, while removing the item from the list.
/// </summary>
/// <param name="list"></param>
/// <param name="elementName"></param>
/// <param name="type"></param>
/// <returns></returns>
[NotNull]
public static object DeserializeXml([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<string> list, [NotNull] string elementName, [NotNull] System.Type type)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(elementName);
    Always.RequiresNotNull(type);

    if (list.Count == 0)
        throw new SerializationException("End of string list encountered while deserializing XML.").SetErrorId("BriviNex.{D4C0C840}");

    // The item is removed before parsing, so on a parse error the string is already gone from the
    // list.
    var s = list[0];
    list.RemoveAt(0);
    try
    {
        var serializer = XmlSerializerCache.Instance.GetSerializer(type, new XmlRootAttribute(elementName));
        // A null entry is read as an empty string, which the serializer then rejects rather than
        // yielding null.
        return serializer.DeserializeFromString(s  ?? "");
    }
    catch (XmlException e)
    {
        throw new SerializationException("XML exception while deserializing a string list for element \"" + elementName + "\".", e).SetErrorId("BriviNex.{54FE690E}");
    }
}

/// <summary>
/// Serializes the object as an XML into the string list and appends it to the list.
/// </summary>
/// <param name="list"></param>
/// <param name="elementName"></param>
/// <param name="o"></param>
/// <returns></returns>
public static void SerializeXml([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<string> list, [NotNull] string elementName, [NotNull] object o)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(elementName);
    Always.RequiresNotNull(o);

    SerializeXml(list, elementName, o, null);
}

/// <summary>
/// Serializes the object as an XML into the string list and appends it to the list.
/// </summary>
/// <param name="list"></param>
/// <param name="elementName"></param>
/// <param name="o"></param>
/// <param name="namespaceList"></param>
/// <returns></returns>
public static void SerializeXml([ItemCanBeNull, NotNull] this System.Collections.Generic.IList<string> list, [NotNull] string elementName, [NotNull] object o, [ItemNotNull, CanBeNull] System.Collections.Generic.IList<XmlQualifiedName> namespaceList)
{
    Always.RequiresNotNull(list);
    Always.RequiresNotNull(elementName);
    Always.RequiresNotNull(o);
    Always.RequiresNullOrAllNotNull(namespaceList);

    try
    {
        var type = o.GetType();
        var serializer = XmlSerializerCache.Instance.GetSerializer(type, new XmlRootAttribute(elementName));

        // A null list leaves the serializer to choose its default namespace prefixes.
        var namespaceToUse = namespaceList == null ? null : new XmlSerializerNamespaces(namespaceList.ToArray());
        var xml = serializer.SerializeToString(o, namespaceToUse);

        // The text is parsed again so the prefixes from namespaceList can be applied to the
        // element tree before writing.
        var xElement = XElement.Parse(xml);

        var namespaceDictionary = new System.Collections.Generic.Dictionary<string, XNamespace>();
        if (namespaceList != null)
        {
            var stringsDictionary = XmlQualifiedNameUtilities.MakeNamespaceDictionary(namespaceList);
            namespaceDictionary.AddRange(stringsDictionary.Select(pair => new System.Collections.Generic.KeyValuePair<string, XNamespace>(pair.Key, (XNamespace) pair.Value)));
            xElement.ApplyNamespaces(namespaceDictionary);
        }
        // Formatting is turned off so the whole element stays on one line as one list item.
        var s = xElement.ToString(SaveOptions.DisableFormatting);
        list.Add(s);
    }
    catch (XmlException e)
    {
        throw new SerializationException("XML exception while serializing a string list for element \"" + elementName + "\".", e).SetErrorId("BriviNex.{2DFA4BE3}");
    }
}
    #endregion     
}
}
