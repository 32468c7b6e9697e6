/*
 * Loads and saves the users of a MemoryNameAndPasswordUserManager as a JSON array of
 * NameAndPasswordUserRecord2 through the IStreamPersistor contract. Both directions hand errors
 * back as the returned exception instead of throwing them, and null means success.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

using JetBrains.Annotations;

using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Text.Json;

namespace BriviNex.BaseLib.Security.User.Implementation;

internal class MemoryNameAndPasswordUserManagerJsonStreamPersistor : IStreamPersistor
{
    [NotNull]
    private readonly MemoryNameAndPasswordUserManager _memoryNameAndPasswordUserManager;

    public MemoryNameAndPasswordUserManagerJsonStreamPersistor([NotNull] MemoryNameAndPasswordUserManager memoryNameAndPasswordUserManager)
    {
        _memoryNameAndPasswordUserManager = memoryNameAndPasswordUserManager;
    }

    public Exception? LoadFrom(Stream stream)
    {
        // Try read from stream
        var exception = stream.TryDeserialize(out NameAndPasswordUserRecord2[]? array);
        if (exception != null)
            return exception;
        // A deserialized null array counts as no users, so Replace gets an empty sequence.
        if (array is null)
            array = Array.Empty<NameAndPasswordUserRecord2>();
        // Null entries in the JSON array are dropped before the manager's contents are replaced.
        _memoryNameAndPasswordUserManager.Replace(array.Where(record2 => record2 != null));
        return null;
    }

    public Exception? SaveTo(Stream stream)
    {
        var array = _memoryNameAndPasswordUserManager.GetNameAndPasswordUserRecord2Array();
        // Indented output keeps the saved JSON readable by hand.
        var jsonSerializerOptions = new JsonSerializerOptions { WriteIndented = true };
        return stream.TrySerialize(array, jsonSerializerOptions);
    }
}
