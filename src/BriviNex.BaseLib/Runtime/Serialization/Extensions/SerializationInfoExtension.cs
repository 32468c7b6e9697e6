using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions;

/// <summary>
/// Provides extension methods for the <b>SerializationInfo</b> class.
/// </summary>
[ComVisible(false)]
public static class SerializationInfoExtension
{
    /// <summary>
    /// Adds a value into the <b>SerializationInfo</b> in a manner that guarantees later retrieval of "exactly" the value as stored.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value to store.
    /// The serialization object uses this name to retrieve the value back from the <b>SerializationInfo</b> store.
    /// </param>
    /// <param name="value">
    /// The value to store.
    /// </param>
    public static void AddRoundtripValue(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name,
        [CanBeNull] object? value)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        // A DateTime stored on its own loses its Kind on some formatters; the companion entry
        // keeps it. For example, "Start" is stored together with "Start.Kind".
        serializationInfo.AddValue(name, value);
        // Only DateTime values get the companion entry, so values of other types add exactly one
        // name.
        if (value is DateTime dateTime)
            serializationInfo.AddValue(name + ".Kind", dateTime.Kind);
    }

    /// <summary>
    /// Gets the value associated with the given name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value.
    /// </param>
    /// <returns>
    /// The object associated with the name, or <b>null</b>, if there is no value associated.
    /// </returns>
    [CanBeNull]
    public static object? GetObject([NotNull] this SerializationInfo serializationInfo, [NotNull] string name)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        // Asking for object returns the value without conversion.
        return serializationInfo.GetValue(name, typeof(object));
    }

    /// <summary>
    /// Gets the value associated with the given name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value.
    /// </param>
    /// <typeparam name="T">
    /// The nullable type of the value.
    /// </typeparam>
    /// <returns>
    /// The object associated with the name, or default if there is no value associated.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(SerializationException))]
    public static T GetObject<T>([NotNull] this SerializationInfo serializationInfo, [NotNull] string name)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        var value = serializationInfo.GetValue(name, typeof(T));
        // A null stored value becomes default(T): null for reference types, zero or the equivalent
        // for value types. A value of the wrong type throws InvalidCastException.
        return value == null ? (T) default! : (T) value;
    }

    /// <summary>
    /// Gets the not-null value associated with the given name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value.
    /// </param>
    /// <returns>
    /// The object associated with the name.
    /// </returns>
    [NotNull]
    [Throws(typeof(SerializationException))]
    public static object GetObjectNotNull(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        var value = serializationInfo.GetValue(name, typeof(object));

        // ReSharper disable once InvertIf
        if (value == null)
        {
            throw new SerializationException(
                $"Null object unexpected; retrieved as named value \"{name}\" " +
                $"from the serialization info store.").SetErrorId("BriviNex.{C3CE9245}");
        }

        // All right
        return value;
    }

    /// <summary>
    /// Gets the value associated with the given name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value.
    /// </param>
    /// <typeparam name="T">
    /// The non-nullable type of the value.
    /// </typeparam>
    /// <returns>
    /// The not-null object associated with the name.
    /// </returns>
    [NotNull]
    [Throws(typeof(SerializationException))]
    public static T GetObjectNotNull<T>([NotNull] this SerializationInfo serializationInfo, [NotNull] string name)
        where T : class
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        var type = typeof(T);
        // GetValue converts to T, so a stored value that cannot convert fails here rather than at
        // the cast below.
        var value = serializationInfo.GetValue(name, type);

        // ReSharper disable once InvertIf
        if (value == null)
        {
            throw new SerializationException(
                $"Null '{type}' unexpected; retrieved as named value \"{name}\" from the serialization info store.").SetErrorId(
                "BriviNex.{F15D64A3}");
        }

        // All right
        return (T) value;
    }

    /// <summary>
    /// Gets the value of the current <b>DateTime</b> object associated with the specified name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value to retrieve.
    /// </param>
    /// <returns>
    /// The value of the <b>DateTime</b> associated with the name.
    /// </returns>
    public static DateTime GetRoundtripDateTime([NotNull] this SerializationInfo serializationInfo, [NotNull] string name)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        // This requires that the value was written with AddRoundtripValue; without the ".Kind"
        // entry, the lookup of that name throws.
        return DateTime.SpecifyKind(serializationInfo.GetDateTime(name), serializationInfo.GetObject<DateTimeKind>(name + ".Kind"));
    }

    /// <summary>
    /// Gets the object value of the current <b>DateTime</b> object associated with the specified name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value to retrieve.
    /// </param>
    /// <returns>
    /// The <b>DateTime</b> object associated with the name, or <b>null</b>, if there is no value associated.
    /// </returns>
    [CanBeNull]
    public static object? GetRoundtripObject([NotNull] this SerializationInfo serializationInfo, [NotNull] string name)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        // Values that are not DateTime are returned unchanged, and their ".Kind" entry is never
        // read.
        var value = serializationInfo.GetObject(name);
        if (value is DateTime dateTime)
            value = DateTime.SpecifyKind(dateTime, serializationInfo.GetObject<DateTimeKind>(name + ".Kind"));

        return value;
    }

    /// <summary>
    /// Gets the not-null object value of the current <b>DateTime</b> object associated with the specified name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value to retrieve.
    /// </param>
    /// <returns>
    /// The <b>DateTime</b> object associated with the name.
    /// </returns>
    [NotNull]
    [Throws(typeof(SerializationException))]
    public static object GetRoundtripObjectNotNull(
        [NotNull] this SerializationInfo serializationInfo,
        [NotNull] string name)
    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        var value = serializationInfo.GetRoundtripObject(name);

        // ReSharper disable once InvertIf
        if (value == null)
        {
            throw new SerializationException(
                $"Null object unexpected; retrieved as named value \"{name}\" " +
                $"from the serialization info store.").SetErrorId("BriviNex.{892C107D}");
        }

        // All right
        return value;
    }

    /// <summary>
    /// Gets the not-null value of the current <b>String</b> object associated with the specified name.
    /// </summary>
    /// <param name="serializationInfo">
    /// The serialization info.
    /// </param>
    /// <param name="name">
    /// The name associated with the value to retrieve.
    /// </param>
    /// <returns>
    /// The <b>String</b> object associated with the name.
    /// </returns>
    [NotNull]
    [Throws(typeof(SerializationException))]
    public static string GetStringNotNull([NotNull] this SerializationInfo serializationInfo, [NotNull] string name)

    {
        // Contract
        Always.RequiresNotNull(serializationInfo);
        Always.RequiresNotNull(name);

        // GetString yields null for a stored null, which is why the check below is needed.
        var value = serializationInfo.GetString(name);

        // ReSharper disable once InvertIf
        if (value == null)
        {
            throw new SerializationException(
                $"Null string unexpected; retrieved as named value \"{name}\" " +
                $"from the serialization info store.").SetErrorId("BriviNex.{4BC5163B}");
        }

        // All right
        return value;
    }
}
