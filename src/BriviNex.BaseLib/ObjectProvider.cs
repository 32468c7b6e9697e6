using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib
{
/// <summary>
/// Common base class for providers of objects managed by reference counting.
/// </summary>
#region Declaration
[CLSCompliant(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public abstract class ObjectProvider<TObject, TSelector>
where TObject : class
#endregion
{

    /// <summary>
    /// Holds one shared object together with the number of outstanding requests for it; the entry
    /// lives in the dictionary only while that count is above zero.
    /// </summary>
    private class ObjectEntry
    {
        public ObjectEntry([NotNull] TObject anObject)
        {
            Object = anObject;
        }

        [NotNull]
        public TObject Object { get; private set; }
        /// <summary>
        /// Incremented once per RequestObject and decremented once per ReleaseObject, always under
        /// the provider lock.
        /// </summary>
        public int UsageCount { get; set; }
    }


    /// <summary>
    /// Keyed by selector, so equality and hashing of TSelector decide whether two requests share
    /// one object.
    /// </summary>
    [NotNull]
    private readonly Dictionary<TSelector, ObjectEntry> _objectEntryDictionary = new Dictionary<TSelector, ObjectEntry>();


    /// <summary>
    /// Single lock that serializes lookup, creation and counting, so two threads asking for the
    /// same selector never get two different objects.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();


    /// <summary>
    /// Forces derived classes not to be creatable from outside without deriving. (Prevents default constructor from
    /// being generated). This will no longer be necessary when C# gets a better mechanism to prevent generation of
    /// the default constructor.
    /// </summary>
    protected ObjectProvider()
    {
    }


    /// <summary>
    /// Factory method of managed objects. Implementation must be provided by a derived class.
    /// </summary>
    /// <param name="selector">
    /// Any arbitrary object that has to implement comparison (e.g. if a string, can be case sensitive or
    /// not, depending on the required sensitivity during the comparison process).
    /// </param>
    /// <returns>
    /// New instance of the managed object.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The returned object is immediately referenced (there is no need to <b>RequestObject</b> after
    /// <b>CreateObject</b>).
    /// </para>
    /// </remarks>
    #region Usage Example
    /// <example>
    /// The following code is an example of <b>CreateObject</b> implementation.
    /// <code>
    /// protected override PortConnection CreateObject(PortConnectionSelector selector)
    /// {
    ///     Contract.Requires(selector != null);
    ///     Contract.Ensures(Contract.Result&lt;PortConnection&gt;() != null);
    /// 
    ///     TrivialPortConnection portConnection2 = new PortConnection();
    ///     portConnection2.ProgId = selector.ProgId;
    ///     return portConnection2;
    /// }
    /// </code>
    /// </example>
    #endregion
    [NotNull]
    protected abstract TObject CreateObject([NotNull] TSelector selector);


    /// <summary>
    /// Releases a previously requested managed object.
    /// </summary>
    /// <param name="anObject">
    /// The object to release. Should not be a reference to null; must be a reference to an object that
    /// exists in the object cache.
    /// </param>
    public void ReleaseObject([NotNull] TObject anObject)
    {
        // Input contract
        Contract.Requires<ArgumentNullException>(anObject != null, "anObject");
        lock (_serialize)
        {
            // The lookup is by object reference, not by selector, so it scans every entry. First
            // throws InvalidOperationException when the object is not in the cache, including
            // after it was already released down to zero.
            KeyValuePair<TSelector, ObjectEntry> foundPair = _objectEntryDictionary.First(pair => pair.Value.Object == anObject);
            TSelector selector = foundPair.Key;
            ObjectEntry objectEntry = foundPair.Value;
            // A release without a matching request drives the count down early and discards the
            // object while other holders may still use it.
            objectEntry.UsageCount--;
            // At zero the entry is dropped, and the next request for this selector creates a new
            // object.
            if (objectEntry.UsageCount == 0)
            {
                _objectEntryDictionary.RemoveExisting(selector);
            }
        }
    }


    /// <summary>
    /// Requests a reference to a managed object.
    /// </summary>
    /// <param name="selector">
    /// Any arbitrary object that has to implement comparison (e.g. if a string, can be case sensitive or
    /// not, depending on the required sensitivity during the comparison process).
    /// </param>
    /// <returns>
    /// The object. If it did not exist before, it was created on request.
    /// </returns>
    #region Usage Example
    /// <example>
    /// <code>
    /// PortConnection portConnection = PortConnectionProvider.SharedInstance.RequestObject(
    ///     new PortConnectionSelector("Initech.PortConnection.1"));
    /// </code>
    /// </example>
    #endregion
    [NotNull]
    public TObject RequestObject([NotNull] TSelector selector)
    {
        // Input contract
        Contract.Requires<ArgumentNullException>(selector != null, "selector");
        TObject result;
        // CreateObject runs inside this lock, so a slow factory blocks every other request and
        // release on this provider.
        lock (_serialize)
        {
            ObjectEntry objectEntry;
            // Creation happens only on a miss, which makes the first request for a selector the
            // one that pays for construction.
            if (!_objectEntryDictionary.TryGetValueWithCheck(selector, out objectEntry))
            {
                TObject anObject = CreateObject(selector);
                objectEntry = new ObjectEntry(anObject);
                // AddNew runs after CreateObject has returned; if the factory throws, no entry is
                // added and the lock is still released.
                _objectEntryDictionary.AddNew(selector, objectEntry);
            }
            // The count is incremented for new and existing entries alike, so a freshly created
            // object starts at one.
            objectEntry.UsageCount++;
            result = objectEntry.Object;
        }
        return result;
    }

}

} // namespace BriviNex.BaseLib
