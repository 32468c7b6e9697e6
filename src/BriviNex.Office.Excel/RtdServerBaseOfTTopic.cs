using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.Office.Excel
{
/// <summary>
/// Base class for implementing an Excel Real-time Data (RTD) server with a custom-defined topic type.
/// </summary>
/// <typeparam name="TTopic">Type of the custom-defined topic object.</typeparam>
/// <remarks>
/// <para>
/// When your RTD server has a class derived from this generic base class instantiated, and the server is registered
/// with Excel, you can access the RTD server from Excel formulas.
/// </para>
/// </remarks>
/// <threadsafety>
/// <para>Unless otherwise noted, all protected methods of the RTD server object are safe for multi-threaded operations.</para>
/// </threadsafety>
/// <seealso cref="RtdServerBase" />
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class RtdServerBase<TTopic> : RtdServerBase, IRtdServer
	where TTopic : class
{
	/// <summary>
	/// Called when a new topic connection is established, to create the topic.
	/// </summary>
	/// <param name="identifiers">List of identifiers.</param>
	[Throws(typeof(ArgumentNullException))]
	protected abstract TTopic CreateTopic(IReadOnlyList<string> identifiers);

	/// <summary>
	/// Called when a topic is being disconnected, to allow for clean-up.
	/// </summary>
	/// <param name="topic">Topic instance.</param>
	[Throws(typeof(ArgumentNullException))]
	protected abstract void DestroyTopic(TTopic topic);

	/// <summary>
	/// Constructor
	/// </summary>
	protected RtdServerBase()
	{
		// Maps each Excel topic ID to its topic object and back, so refreshed values can be
		// reported by ID and disconnects can find the topic.
		this._topicBiDictionary = new BiDictionary<int, TTopic>();
		// Keyed by reference identity, so two topics that compare equal still queue separate
		// values; a later update to the same topic overwrites its pending value.
		this._updatedRtdValueDictionary = new Dictionary<TTopic, object>(ReferenceEqualityComparer<TTopic>.Default);
		this.PeriodicUpdateInterval = DefaultPeriodicUpdateInterval;
		this.UpdateCountThreshold = 1;
	}

	/// <summary>
	/// Turns a topic value into something Excel can hold; null becomes an empty string so the cell
	/// shows blank.
	/// </summary>
	private static object ConvertToRtd(object value)
	{
		if (value is null)
			return string.Empty;

		var code = ObjectUtilities.GetTypeCode(value);

		switch (code)
		{
			// Objects, 64-bit integers and decimals are sent as text; all other primitive type
			// codes pass through unchanged.
			case TypeCode.Object:
			case TypeCode.Int64:
			case TypeCode.UInt64:
			case TypeCode.Decimal:
				return value.ToString();
			default:
				return value;
		}
	}

	/// <summary>
	/// Indicates whether the RTD server operation has been started.
	/// </summary>
	public bool IsStarted => this._callbackObject is not null;

	/// <summary>
	/// Interval in milliseconds between forced periodic updates for the Excel client.
	/// </summary>
	[DefaultValue(10000)]
	public int PeriodicUpdateInterval { get; set; }

	/// <summary>
	/// The minimum count of RTD values in the update queue that will trigger updating the Excel client, before
	/// the periodic interval passes.
	/// </summary>
	[DefaultValue(1)]
	public int UpdateCountThreshold { get; set; }

	#region Standard-based RTD API

	/// <summary>
	/// Rejects a second start while a callback object is held, so the timer is never created twice.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public int ServerStart(IRTDUpdateEvent callbackObject)
	{
		// Validate arguments
		Always.RequiresNotNull(callbackObject);

		// Validate object state
		if (this.IsStarted)
			throw new InvalidOperationException("RTD server already started.").SetErrorId("BriviNex.{5F18E4BB}");
		return this.UnsafeServerStart(callbackObject);
	}

	/// <summary>
	/// A topic ID may be connected only once; reconnecting the same ID without disconnecting first
	/// throws.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(InvalidOperationException))]
	public object ConnectData(int topicId, ref Array strings, ref bool getNewValues)
	{
		// Validate arguments
		Always.RequiresNotNull(strings);

		// Validate object state
		if (this._topicBiDictionary.ContainsKey(topicId))
			throw new ArgumentException("RTD topic with the given ID is already connected.", nameof(topicId)).SetErrorId("BriviNex.{2EAF5F59}");

		return this.UnsafeConnectData(topicId, ref strings, ref getNewValues);
	}

	[Throws(typeof(InvalidOperationException))]
	public Array RefreshData(ref int topicCount)
	{
		return this.UnsafeRefreshData(ref topicCount);
	}

	[Throws(typeof(ArgumentException))]
	[Throws(typeof(InvalidOperationException))]
	public void DisconnectData(int topicId)
	{
		// Validate object state
		if (!this._topicBiDictionary.ContainsKey(topicId))
			throw new ArgumentException("RTD topic with the given ID is not connected.", nameof(topicId)).SetErrorId("BriviNex.{519C54F5}");

		this.UnsafeDisconnectData(topicId);
	}

	[Throws(typeof(InvalidOperationException))]
	public int Heartbeat()
	{
		return this.UnsafeHeartbeat();
	}

	[Throws(typeof(InvalidOperationException))]
	public void ServerTerminate()
	{
		// Validate object state
		if (!this.IsStarted)
			throw new InvalidOperationException("RTD server not yet started.").SetErrorId("BriviNex.{05D72E91}");

		this.UnsafeServerTerminate();
	}

	#endregion

	/// <summary>
	/// Contains code to execute when the RTD server is being started.
	/// </summary>
	/// <remarks>
	/// Exceptions thrown from this method will be propagated to Excel.
	/// </remarks>
	[ThrowsNothing]
	protected virtual bool Start()
	{
		return true;
	}

	/// <summary>
	/// Contains code to execute when the RTD server is being terminated.
	/// </summary>
	/// <remarks>
	/// Exceptions thrown from this method will be propagated to Excel.
	/// </remarks>
	[ThrowsNothing]
	protected virtual void Terminate()
	{
	}

	/// <summary>
	/// Updates the value of a topic on the server side.
	/// </summary>
	/// <param name="topic">Topic to update.</param>
	/// <param name="value">New value of the topic.</param>
	[Throws(typeof(ArgumentNullException))]
	protected void Update(TTopic topic, object value)
	{
		// Validate arguments
		Always.RequiresNotNull(topic);

		var rtdValue = ConvertToRtd(value);

		int countBefore, countAfter;
		lock (this._updatedRtdValueDictionary)
		{
			countBefore = this._updatedRtdValueDictionary.Count;
			this._updatedRtdValueDictionary[topic] = rtdValue;
			countAfter = this._updatedRtdValueDictionary.Count;
		}

		// Triggers only when this update makes the queue cross the threshold, so a burst of
		// updates past it fires the timer once rather than on every call. With threshold 1, only
		// the first update into an empty queue triggers.
		if (countBefore < this.UpdateCountThreshold && countAfter >= this.UpdateCountThreshold)
		{
			// Read once into a local because termination can clear the field from another thread;
			// before start or after terminate there is no timer and the update just waits in the
			// queue.
			var timer = this._timer;
			if (timer is null)
				return;

			timer.Trigger();
		}
	}

	[ThrowsNothing]
	private void DisconnectAllData()
	{
		// Destroys every remaining topic before the map is cleared, so subclasses get clean-up for
		// each topic.
		foreach (var entry in this._topicBiDictionary)
		{
			var topic = entry.Value;
			this.DestroyTopic(topic);
		}
		this._topicBiDictionary.Clear();
	}

	[ThrowsNothing]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// Called when the timer <see cref="Timer.Tick" /> event occurs.
	/// </summary>
	/// <param name="sender">Source of the event.</param>
	/// <param name="eventArgs">
	/// <see cref="EventArgs" /> that contains the event data.
	/// </param>
	/// <remarks>
	/// <para>
	/// <b>TimerOnTick</b> should not be called in application code.
	/// </para>
	/// </remarks>
	[ThrowsNothing]
	private void TimerOnTick(object sender, EventArgs eventArgs)
	{
		// Resets the interval on every tick, so an early tick caused by the update threshold is
		// followed by a full periodic wait, and changes to PeriodicUpdateInterval take effect from
		// the next tick.
		var timer = this._timer;
		if (timer is not null)
			timer.Interval = this.PeriodicUpdateInterval;

		int count;
		lock (this._updatedRtdValueDictionary)
		{
			count = this._updatedRtdValueDictionary.Count;
		}

		// Excel is notified only when values are waiting; an empty queue causes no RefreshData
		// round trip.
		if (count == 0)
			return;

		this._callbackObject?.UpdateNotify();
	}

	private object UnsafeConnectData(int topicId, ref Array strings, ref bool getNewValues)
	{
		// Null identifiers become empty strings, so CreateTopic always gets a list with no null
		// entries.
		var identifiers = strings.Cast<string>().Select(s => s ?? "").ToList();
		var topic = this.CreateTopic(identifiers);
		this._topicBiDictionary.AddNew(topicId, topic);
		// No initial value is supplied; Excel receives the topic's value on a later refresh.
		getNewValues = false;
		return null;
	}

	[ThrowsNothing]
	private void UnsafeDisconnectData(int topicId)
	{
		// The topic is read before removal so it can still be destroyed and its pending value
		// dropped.
		var topic = this._topicBiDictionary[topicId];

		this._topicBiDictionary.RemoveExisting(topicId);
		this.DestroyTopic(topic);

		lock (this._updatedRtdValueDictionary)
		{
			// Drops any queued value so a disconnected topic is not reported in the next refresh.
			this._updatedRtdValueDictionary.Remove(topic);
		}
	}

	[ThrowsNothing]
	private int UnsafeHeartbeat()
	{
		return 1;
	}

	[ThrowsNothing]
	private Array UnsafeRefreshData(ref int topicCount)
	{
		// Get values
		Dictionary<int, object> valueDictionary = null;
		// The queue is copied and cleared under one lock, so an update arriving during the refresh
		// lands in the next batch rather than being lost.
		lock (this._updatedRtdValueDictionary)
		{
			var count = this._updatedRtdValueDictionary.Count;
			if (count != 0)
			{
				valueDictionary = new Dictionary<int, object>(count);
				foreach (var entry in this._updatedRtdValueDictionary)
				{
					var topic = entry.Key;
					// Values for topics that are no longer connected are skipped, because they
					// have no ID to report.
					if (this._topicBiDictionary.Inverse.TryGetValue(topic, out var topicId))
					{
						valueDictionary.AddNew(topicId, entry.Value);
					}
				}
				this._updatedRtdValueDictionary.Clear();
			}
		}

		// Create arrays
		topicCount = valueDictionary?.Count ?? 0;
		// Excel expects a 2 by N array: row 0 holds topic IDs, row 1 the matching values. With no
		// pending values, N is 0 and topicCount is 0.
		var resultArray = new object[2, topicCount];
		if (valueDictionary is not null)
		{
			var i = 0;
			foreach (var entry in valueDictionary)
			{
				resultArray[0, i] = entry.Key;
				resultArray[1, i] = entry.Value;
				i++;
			}
		}
		return resultArray;
	}

	[ThrowsNothing]
	private int UnsafeServerStart(IRTDUpdateEvent callbackObject)
	{
		this._callbackObject = callbackObject;
		// -1 turns off Excel's heartbeat calls for this server.
		this._callbackObject.HeartbeatInterval = -1;

		// Initialize the timer
		var timer = new Timer { Interval = this.PeriodicUpdateInterval };
		// The timer is stored before Start runs, so updates raised from Start can already trigger
		// it.
		this._timer = timer;
		timer.Tick += this.TimerOnTick;
		timer.Start();

		// Excel treats a return of 1 as success and 0 as failure.
		var result = this.Start() ? 1 : 0;

		return result;
	}

	[ThrowsNothing]
	private void UnsafeServerTerminate()
	{
		// Topics are destroyed before Terminate, and the queue is cleared afterwards so values
		// queued during clean-up are discarded too.
		this.DisconnectAllData();

		this.Terminate();

		// Initialize
		lock (this._updatedRtdValueDictionary)
		{
			this._updatedRtdValueDictionary.Clear();
		}

		// Cleanup timer
		this._timer.Stop();
		this._timer.Dispose();
		// The timer and callback are cleared so IsStarted turns false and the server can be
		// started again.
		this._timer = null;

		// Cleanup
		this._callbackObject = null;
	}

	#region Private fields

	private Microsoft.Office.Interop.Excel.IRTDUpdateEvent _callbackObject;
	private Timer _timer;
	private readonly BriviNex.BaseLib.Collections.Generic.Internal.BiDictionary<int, TTopic> _topicBiDictionary;
	private readonly System.Collections.Generic.Dictionary<TTopic, object> _updatedRtdValueDictionary;

	#endregion
}
}
