/*
 * Adapts an IOWLeaf object to IDALeafBackEnd, converting between the leaf's raw numbers and the
 * library's DAAccessRight, VarType, DAVtq and DAQuality types. The Read and Write events keep
 * their handlers in two fields updated by lock-free compare-and-swap loops. OnOWLeafRead and
 * OnOWLeafWrite turn by-ref callback arguments into event args, raise the matching event, and copy
 * the handlers' results back into the ref parameters. After Dispose clears the leaf, the OWLeaf
 * getter throws ObjectDisposedException.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using BriviNex.BaseLib.Testing;
using OpcWizardServerLib;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// An internal class that serves as a back-end to <see cref="DALeafInfo"/> objects.
/// </summary>
internal sealed partial class OWLeafBackEnd : IDALeafBackEnd
{
    /// <summary>
    /// Null while no Read handler is attached; the accessors below replace this delegate whole
    /// rather than changing it in place.
    /// </summary>
    [NonSerialized]
    private EventHandler<DALeafReadEventArgs>? _readEvent;

    [NonSerialized]
    private EventHandler<DALeafWriteEventArgs>? _writeEvent;

    public OWLeafBackEnd([NotNull] IOWLeaf owLeaf)
    {
        OWLeaf = owLeaf;
    }

    [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    [InvalidValue((string) null, typeof(ArgumentNullException))]
    public DAAccessRight AccessRights
    {
        get
        {
            return (DAAccessRight) OWLeaf.AccessRights;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        set
        {
            // Null is rejected before the leaf is touched, so even a disposed back end reports
            // ArgumentNullException for a null value.
            if (value == null) throw new ArgumentNullException(nameof(value));
            OWLeaf.AccessRights = (uint) value.InternalValue;
        }
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
    [InvalidValue((string) null, typeof(ArgumentNullException))]
    public VarType CanonicalDataType
    {
        get
        {
            return (VarType) OWLeaf.CanonicalDataType;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            OWLeaf.CanonicalDataType = (ushort) value.InternalValue;
        }
    }

    public String Name
    {
        get
        {
            return OWLeaf.Name;
        }
    }

    public void Dispose()
    {
        _owLeaf = null;
    }

    public event EventHandler<DALeafReadEventArgs> Read
    {
        add
        {
            // Lock-free add: combine onto a snapshot and publish only if the field still holds it;
            // when another thread changed it meanwhile, CompareExchange returns the newer list and
            // the loop retries on that, so no concurrent subscription is lost.
            var previousEvent = _readEvent;
            while (true)
            {
                var newEvent = (EventHandler<DALeafReadEventArgs>) Delegate.Combine(previousEvent, value);
                var currentEvent = System.Threading.Interlocked.CompareExchange(ref _readEvent, newEvent, previousEvent);
                if (ReferenceEquals(currentEvent, previousEvent)) return;
                previousEvent = currentEvent;
            }
        }

        remove
        {
            var previousEvent = _readEvent;
            while (true)
            {
                // Delegate.Remove drops the last occurrence of value, leaves the list unchanged if
                // value is absent, and yields null once the last handler goes.
                var newEvent = (EventHandler<DALeafReadEventArgs>) Delegate.Remove(previousEvent, value);
                var currentEvent = System.Threading.Interlocked.CompareExchange(ref _readEvent, newEvent, previousEvent);
                if (ReferenceEquals(currentEvent, previousEvent)) return;
                previousEvent = currentEvent;
            }
        }
    }

    public event EventHandler<DALeafWriteEventArgs> Write
    {
        add
        {
            // Same compare-and-swap pattern as Read, applied to the Write handlers.
            var previousEvent = _writeEvent;
            while (true)
            {
                var newEvent = (EventHandler<DALeafWriteEventArgs>) Delegate.Combine(previousEvent, value);
                var currentEvent = System.Threading.Interlocked.CompareExchange(ref _writeEvent, newEvent, previousEvent);
                if (ReferenceEquals(currentEvent, previousEvent)) return;
                previousEvent = currentEvent;
            }
        }

        remove
        {
            var previousEvent = _writeEvent;
            while (true)
            {
                var newEvent = (EventHandler<DALeafWriteEventArgs>) Delegate.Remove(previousEvent, value);
                var currentEvent = System.Threading.Interlocked.CompareExchange(ref _writeEvent, newEvent, previousEvent);
                if (ReferenceEquals(currentEvent, previousEvent)) return;
                previousEvent = currentEvent;
            }
        }
    }

    [NotNull]
    private IOWLeaf OWLeaf
    {
        get
        {
            if (_owLeaf == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            return _owLeaf;
        }

        set
        {
            IOWLeaf oldValue = _owLeaf;
            _owLeaf = value;
            if (!ReferenceEquals(_owLeaf, oldValue))
            {
                OnOWLeafChange(oldValue);
            }
        }
    }

    private void OnOWLeafRead([CanBeNull] ref object? pvarValue, ref DateTime pdateTimestamp, ref ushort pwQuality, ref uint pdwError)
    {
        // Quality passes from ushort to short to DAQuality and the error from uint to int,
        // reinterpreting the bits as signed: an error of 0x80004005 reaches handlers as
        // -2147467259.
        var e = new DALeafReadEventArgs(new DAVtq(pvarValue, pdateTimestamp, (DAQuality) (short) pwQuality), (int) pdwError);
        RaiseRead(e);
        // Whatever Vtq and ErrorCode the handlers left in e are written back through the ref
        // parameters, which is how the read result returns to the caller.
        DAVtq vtq = e.Vtq;
        pvarValue = vtq.Value;
        pdateTimestamp = vtq.Timestamp;
        pwQuality = (ushort) vtq.Quality.InternalValue;
        pdwError = (uint) e.ErrorCode;
    }

    private void OnOWLeafWrite([CanBeNull] object? varValue, bool boolTimestampPresent, DateTime dateTimestamp, bool boolQualityPresent,
        ushort wQuality, ref uint pdwError)
    {
        // Timestamp and quality go into the DAVtq regardless of the two boolean flags, which are
        // handed to the event args separately.
        var e = new DALeafWriteEventArgs(new DAVtq(varValue, dateTimestamp, (DAQuality) (short) wQuality), boolTimestampPresent, boolQualityPresent, (int) pdwError);
        RaiseWrite(e);
        // Only the error code flows back; changes a handler makes to the VTQ are not returned to
        // the caller.
        pdwError = (uint) e.ErrorCode;
    }

    [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    private void RaiseRead([NotNull] DALeafReadEventArgs e)
    {
        // Reading the field once into a local means a concurrent unsubscribe cannot make it null
        // between the check and the invocation.
        var readEvent = _readEvent;
        if (readEvent != null)
        {
            readEvent(this, e);
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    private void RaiseWrite([NotNull] DALeafWriteEventArgs e)
    {
        var writeEvent = _writeEvent;
        if (writeEvent != null)
        {
            writeEvent(this, e);
        }
    }

    [CanBeNull]
    private IOWLeaf _owLeaf;
}

}
