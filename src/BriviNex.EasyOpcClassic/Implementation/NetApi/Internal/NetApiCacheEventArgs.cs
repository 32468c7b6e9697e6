/*
 * Buffers event arguments with their callbacks so that they can be raised later in the order they
 * were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi.Internal
{
	internal class NetApiCacheEventArgs<TChangedEventArgs, TChangedEventHandler>
		where TChangedEventArgs : OperationEventArgs where TChangedEventHandler : Delegate
	{
		[NotNull]
		[ItemNotNull]
		private readonly List<TChangedEventArgs> _messages = new List<TChangedEventArgs>();

		[NotNull]
		[ItemNotNull]
		private readonly List<TChangedEventHandler> _callBacks = new List<TChangedEventHandler>();

		/// <summary>
		/// Both lists grow together, so index i pairs a message with its callback. A null callback
		/// is still stored to keep the lists aligned.
		/// </summary>
		public void Add([NotNull] TChangedEventArgs changedEventArgs, [CanBeNull] TChangedEventHandler callback)
		{
			_messages.Add(changedEventArgs);
			_callBacks.Add(callback);
		}

		/// <summary>
		/// Nothing is cleared here, so a second call raises the same messages again.
		/// </summary>
		public void RaiseMessages([NotNull] Action<TChangedEventArgs, TChangedEventHandler> raiseMessage)
		{
			if (_messages.Any())
			{
				for (int i = 0; i < _messages.Count; i++)
				{
					TChangedEventHandler callback = _callBacks[i];
					TChangedEventArgs eventArgs = _messages[i];
					raiseMessage(eventArgs, callback);
				}
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

	} // class NetApiCacheEventArgs

} // namespace BriviNex.EasyOpc.Implementation.NetApi.Internal
