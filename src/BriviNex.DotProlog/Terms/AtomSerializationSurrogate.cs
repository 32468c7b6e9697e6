namespace BriviNex.DotProlog.Terms;

using System.Runtime.Serialization;

using JetBrains.Annotations;

/// <summary>
/// Serializes an <see cref="Atom"/> as its name only, and gives back the interned atom of that
/// name on deserialization.
/// </summary>
public sealed class AtomSerializationSurrogate : ISerializationSurrogate
{
    private const string NameKey = "Name";

    public void GetObjectData([NotNull] object obj, [NotNull] SerializationInfo info, StreamingContext context)
    {
        info.AddValue(NameKey, ((Atom)obj).Name);
    }

    [NotNull]
    public object SetObjectData([NotNull] object obj, [NotNull] SerializationInfo info, StreamingContext context,
        [CanBeNull] ISurrogateSelector selector)
    {
        string name = info.GetString(NameKey);
        // The instance the formatter made is completed too, in case a formatter keeps references
        // to it rather than to the returned atom.
        ((Atom)obj).SetName(name);
        return Atom.Add(name);
    }
}
