/*
 * Adds to a UA session a per-node record of value types, keyed by UANodeDescriptor, so the Type
 * for a node can be looked up later. AddValueType inserts through AddNew, SetValueType adds or
 * replaces through the indexer, and FindValueType looks a node up without throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasyOpc.UA.Toolkit;


namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// UA Session.
	/// </summary>
	[CLSCompliant(false)]
	class EasyUASession : UASmartSession
	{
		[NotNull]
		private readonly Dictionary<UANodeDescriptor, Type> _valueTypeDictionary = new Dictionary<UANodeDescriptor, Type>();

		/// <summary>
		/// Creates an OPC UA session.
		/// </summary>
		public EasyUASession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
			: base(smartSessionDescriptor)
		{
		}

	    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public void AddValueType([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] Type valueType)
		{
			_valueTypeDictionary.AddNew(nodeDescriptor, valueType);
		}

		public bool FindValueType([NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] out Type valueType)
		{
			// TryGetValue leaves valueType null when the node has no entry, so callers must check
			// the result before using it.
			if (!_valueTypeDictionary.TryGetValue(nodeDescriptor, out valueType))
			{
				return false;
			}
			return true;
		}

		public void SetValueType([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] Type valueType)
		{
			_valueTypeDictionary[nodeDescriptor] = valueType;
		}
	}
}
