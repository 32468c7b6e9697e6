/*
 * Provides a single shared INI file that holds no sections or keys and cannot be written. Reads
 * succeed with nothing: an empty enumerator, empty name sequences and null lookups. Every call
 * that would change content throws NotSupportedException tagged with its own error id.
 */
using BriviNex.BaseLib.Collections.Generic.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// A disposable object whose methods do not throw any exceptions and do nothing on occasions when the methods can
/// succeed, or throw <see cref="NotSupportedException"/> on occasions when the methods can fail.
/// </summary>
[Designable(false)]
internal class EmptyIniFile : DisposableObject, IIniFile2
{
    /// <summary>
    /// The constructor is private, so Instance is the only object of this class.
    /// </summary>
    private EmptyIniFile() {}

    public IEnumerator<string> GetEnumerator()
    {
        return EmptyEnumerator<string>.Instance;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Non-generic enumeration forwards to the generic method, so both yield no names.
        return GetEnumerator();
    }

    /// <summary>
    /// False here warns callers that every mutating method below throws.
    /// </summary>
    public bool CanWrite => false;

    public string? FindString(string sectionName, string keyName)
    {
        // Null for every section and key, the same answer as for a key that is absent.
        return null;
    }

    public IEnumerable<string> GetKeyNames(string sectionName)
    {
        return Array.Empty<string>();
    }

    public IEnumerable<string> GetSectionNames()
    {
        return Array.Empty<string>();
    }

    public bool RemoveKey(string sectionName, string keyName)
    {
        // Each mutator uses a distinct error id, so a logged failure identifies which call was
        // attempted.
        throw new NotSupportedException().SetErrorId("{2DF871E0}");
    }

    public bool RemoveSection(string sectionName)
    {
        throw new NotSupportedException().SetErrorId("{5843FEC6}");
    }

    public void SetString(string sectionName, string keyName, string value)
    {
        throw new NotSupportedException().SetErrorId("{AE39A6ED}");
    }

    public void InsertCommentsAfter(string sectionName, string keyName, IEnumerable<string> comments)
    {
        throw new NotSupportedException().SetErrorId("{D7AE64D6}");
    }

    public void InsertCommentsBefore(string sectionName, string keyName, IEnumerable<string> comments)
    {
        throw new NotSupportedException().SetErrorId("{0F1B0B18}");
    }

    public void InsertEmptyLineAfter(string sectionName, string keyName)
    {
        throw new NotSupportedException().SetErrorId("{56BB24FF}");
    }

    public void InsertEmptyLineBefore(string sectionName, string keyName)
    {
        throw new NotSupportedException().SetErrorId("{56B0DC27}");
    }

    /// <summary>
    /// The class never raises these events; NonSerialized keeps attached handlers out of serialized
    /// state.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<string>? SectionCreated;

    [field: NonSerialized]
    public event DataEventHandler<(string, string)>? SectionOrKeyModified;

    [field: NonSerialized]
    public event DataEventHandler<string>? SectionRemoved;

    [field: NonSerialized]
    public event DataEventHandler<(string, string)>? TriviaModified;

    [NotNull]
    public static readonly EmptyIniFile Instance = new();
}
