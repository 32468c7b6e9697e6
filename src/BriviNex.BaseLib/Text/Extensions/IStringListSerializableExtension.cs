using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Text.Extensions;

/// <summary>
/// <see cref="IStringListSerializable"/> extension property methods.
/// </summary>
[ComVisible(false)]
public static class IStringListSerializableExtension
{
    /// <summary>
    /// Converts the underlying list of strings to a string in CSV format.
    /// </summary>
    [NotNull]
    public static string FormatToCsvRecord([NotNull] this IStringListSerializable stringListSerializable)
    {
        Always.RequiresNotNull(stringListSerializable);

        var list = new List<string>();
        // The list is filled by the object itself before being formatted as one record.
        stringListSerializable.WriteStringList(list, true);
        return CsvFileUtilities.FormatRecord(list);
    }

    //--- "Fail-out" variants

    /// <summary>
    /// Converts string in CSV format into an underlying list of strings.
    /// </summary>
    /// <param name="stringListSerializable">An instance of the object.</param>
    /// <param name="csvRecord">String in CSV format.</param>
    /// <returns>
    /// <c>null</c> if nothing bad happened, an <see cref="Exception"/> otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryParseFromCsvRecord([NotNull] this IStringListSerializable stringListSerializable, [NotNull] string csvRecord)
    {
        Always.RequiresNotNull(stringListSerializable);
        Always.RequiresNotNull(csvRecord);

        Exception? exception;
        List<string> list;
        // A parse failure is returned before the object is touched, so a bad record leaves the
        // object unchanged.
        exception = CsvFileUtilities.TryParseRecord(csvRecord, out list);
        if (exception != null)
            return exception;

        return TryReadStringList(stringListSerializable, list);
    }

    /// <summary>
    /// Reads the values from a string list.
    /// </summary>
    /// <param name="stringListSerializable">An instance of the object.</param>
    /// <param name="stringList">The string list.</param>
    /// <returns>
    /// <c>null</c> if nothing bad happened, an <see cref="Exception"/> otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryReadStringList([NotNull] this IStringListSerializable stringListSerializable, [NotNull] [ItemNotNull] IList<string> stringList)
    {
        Always.RequiresNotNull(stringListSerializable);
        // Both the list and every item in it must be non-null.
        Always.RequiresAllNotNull(stringList);

        // Only argument, format, overflow and serialization failures come back as a result; any
        // other exception passes to the caller.
        try
        {
            stringListSerializable.ReadStringList(stringList);
        }
        catch (ArgumentException e)
        {
            return e;
        }
        catch (FormatException e)
        {
            return e;
        }
        catch (OverflowException e)
        {
            return e;
        }
        catch (SerializationException e)
        {
            return e;
        }

        return null;
    }
}
