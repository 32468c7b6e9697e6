/*
 * Keeps an INI file's lines in a writable LinkedListIniFile and writes them back through a
 * supplied delegate. The inner object's key and trivia events set a dirty flag, so Flush and
 * disposal write only after a change, while Save always writes. Public members pass their calls to
 * the inner object through the base class's DisposeGuard helpers. Disposal flushes, disposes the
 * inner file, and then runs the supplied dispose delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// An .INI file held in memory, backed by a file (which is overwritten on Flush).
/// </summary>
[Designable(false)]
internal class MemoryBackedIniFile : FinalizableDisposableObject, IIniFile2
{
    public MemoryBackedIniFile

    (
        [ItemNotNull] [NotNull] IEnumerable<string> lines,
        [NotNull] Action<IEnumerable<string>> writeAllLinesAction,
        [NotNull] Action disposeAction
    )
    {
        this._disposeAction = disposeAction;

        // The inner file is always writable, which matches CanWrite returning true.
        this._linkedListIniFile = new LinkedListIniFile(lines, true);
        // SectionCreated is not hooked, but SetString raises SectionOrKeyModified on that path
        // too, so a new section still marks the file dirty.
        this._linkedListIniFile.SectionOrKeyModified += (_, _) => this._dirty = true;
        this._linkedListIniFile.TriviaModified += (_, _) => this._dirty = true;
        this._writeAllLinesAction = writeAllLinesAction;
    }

    [Throws(typeof(Exception))]
    [Throws(typeof(ObjectDisposedException))]
    public void Flush()
    {
        // Writes only when a change was recorded, whereas Save writes even when nothing changed.
        DisposeGuard(InternalFlush);
    }

    [Throws(typeof(Exception))]
    [Throws(typeof(ObjectDisposedException))]
    public void Save()
    {
        DisposeGuard(InternalSave);
    }

    public IEnumerator<string> GetEnumerator()
    {
        return this._linkedListIniFile.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this._linkedListIniFile.GetEnumerator();
    }

    public bool CanWrite => true;

    /// <summary>
    /// Retrieves a string associated with a key.
    /// </summary>
    [Throws(typeof(ObjectDisposedException))]
    public string? FindString(string sectionName, string keyName)
    {
        return DisposeGuard(() => this._linkedListIniFile.FindString(sectionName, keyName));
    }

    /// <summary>
    /// Retrieves all key names in the given section.
    /// </summary>
    /// <param name="sectionName">Case-insensitive section name.</param>
    [Throws(typeof(ObjectDisposedException))]
    public IEnumerable<string> GetKeyNames(string sectionName)
    {
        return DisposeGuardNotNull(() => this._linkedListIniFile.GetKeyNames(sectionName));
    }

    /// <summary>
    /// Retrieves section names.
    /// </summary>
    [Throws(typeof(ObjectDisposedException))]
    public IEnumerable<string> GetSectionNames()
    {
        return DisposeGuardNotNull(() => this._linkedListIniFile.GetSectionNames());
    }

    [Throws(typeof(ObjectDisposedException))]
    public bool RemoveKey(string sectionName, string keyName)
    {
        return DisposeGuardNotNull(() => this._linkedListIniFile.RemoveKey(sectionName, keyName));
    }

    [Throws(typeof(ObjectDisposedException))]
    public bool RemoveSection(string sectionName)
    {
        return DisposeGuardNotNull(() => this._linkedListIniFile.RemoveSection(sectionName));
    }

    [Throws(typeof(ObjectDisposedException))]
    public void SetString(string sectionName, string keyName, string value)
    {
        DisposeGuard(() => this._linkedListIniFile.SetString(sectionName, keyName, value));
    }

    /// <summary>
    /// Handlers attach to the inner object, so the sender they receive is the LinkedListIniFile,
    /// not this wrapper.
    /// </summary>
    public event DataEventHandler<string> SectionCreated
    {
        add => this._linkedListIniFile.SectionCreated += value;
        remove => this._linkedListIniFile.SectionCreated -= value;
    }

    public event DataEventHandler<(string Section, string Key)> SectionOrKeyModified
    {
        add => this._linkedListIniFile.SectionOrKeyModified += value;
        remove => this._linkedListIniFile.SectionOrKeyModified -= value;
    }

    public event DataEventHandler<string> SectionRemoved
    {
        add => this._linkedListIniFile.SectionRemoved += value;
        remove => this._linkedListIniFile.SectionRemoved -= value;
    }

    [Throws(typeof(ObjectDisposedException))]
    public void InsertCommentsAfter(string sectionName, string keyName, IEnumerable<string> comments)
    {
        DisposeGuard(() =>
            this._linkedListIniFile.InsertCommentsAfter(sectionName, keyName, comments));
    }

    [Throws(typeof(ObjectDisposedException))]
    public void InsertCommentsBefore(string sectionName, string keyName, IEnumerable<string> comments)
    {
        DisposeGuard(() =>
            this._linkedListIniFile.InsertCommentsBefore(sectionName, keyName, comments));
    }

    [Throws(typeof(ObjectDisposedException))]
    public void InsertEmptyLineAfter(string sectionName, string keyName)
    {
        DisposeGuard(() =>
            this._linkedListIniFile.InsertEmptyLineAfter(sectionName, keyName));
    }

    [Throws(typeof(ObjectDisposedException))]
    public void InsertEmptyLineBefore(string sectionName, string keyName)
    {
        DisposeGuard(() =>
            this._linkedListIniFile.InsertEmptyLineBefore(sectionName, keyName));
    }

    public event DataEventHandler<(string Section, string Key)> TriviaModified
    {
        add => this._linkedListIniFile.TriviaModified += value;
        remove => this._linkedListIniFile.TriviaModified -= value;
    }

    protected override void FreeManagedObjects()
    {
        // Pending changes are written while the inner list still holds them, and the dispose
        // delegate runs only after the write.
        InternalFlush();

        this._linkedListIniFile.Dispose();

        this._disposeAction.Invoke();
    }

    protected override void FreeUnmanagedObjects()
    {
        // A successful save clears _dirty, so this writes nothing after FreeManagedObjects has
        // already flushed.
        InternalFlush();
    }

    [Throws(typeof(Exception))]
    private void InternalFlush()
    {
        if (this._dirty)
            InternalSave();
    }

    private void InternalSave()
    {
        // The inner file itself is the line sequence, so the writer enumerates the current lines
        // in order, comments and blank lines included.
        this._writeAllLinesAction(this._linkedListIniFile);
        // The flag is cleared only after the writer returns; if the writer throws, the flag stays
        // set and a later Flush or disposal tries again.
        this._dirty = false;
    }

    /// <summary>
    /// Set by the inner object's change handlers registered in the constructor, and cleared only by
    /// InternalSave.
    /// </summary>
    private bool _dirty;

    [NotNull]
    private readonly Action _disposeAction;

    [NotNull]
    private readonly LinkedListIniFile _linkedListIniFile;

    [NotNull]
    private readonly Action<IEnumerable<string>> _writeAllLinesAction;
}
