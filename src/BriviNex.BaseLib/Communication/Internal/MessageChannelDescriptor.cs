using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

#pragma warning disable CA2231 // Overload operator equals on overriding value type Equals

#pragma warning disable 1591

namespace BriviNex.BaseLib.Communication.Internal
{

/// <summary>
/// Encapsulates information needed to open a message channel, which can receive and/or send messages.
/// </summary>
/// <remarks>
/// This class is serializable.
/// </remarks>
/// <exclude/>
[Serializable]
[ComVisible(false)]
[Designable(false)]
public class MessageChannelDescriptor : Info // Note: Inherits from Info instead of AutoEquatable<T> on purpose.
{
	public MessageChannelDescriptor() : this(true, true)
	{
	}

	public MessageChannelDescriptor(bool canReceive, bool canSend)
	{
		CanReceive = canReceive;
		CanSend = canSend;
	}

	/// <summary>
	/// The source descriptor is null-checked once for each constructor argument, because both
	/// arguments are read from it.
	/// </summary>
	public MessageChannelDescriptor([NotNull] MessageChannelDescriptor messageChannelDescriptor) :
		this(Always.PassThroughNonNull(messageChannelDescriptor, nameof(messageChannelDescriptor)).CanReceive,
			Always.PassThroughNonNull(messageChannelDescriptor, nameof(messageChannelDescriptor)).CanSend)
	{
	}

	protected MessageChannelDescriptor([NotNull] SerializationInfo info, StreamingContext context) :
		base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// These keys must match the names written in GetObjectData, or deserialization fails to
		// find the values.
		CanReceive = info.GetBoolean("CanReceive");
		CanSend = info.GetBoolean("CanSend");
	}

	/// <summary>
	/// Indicates whether the message channel supports the receiving endpoint
	/// (i.e. supports being subscribed as an observable object).
	/// </summary>
	[PropertyBehavior(true)]
	public bool CanReceive { get; set; }

	/// <summary>
	/// Indicates whether the message channel supports the sending endpoint
	/// (i.e. supports being subscribed as an observer).
	/// </summary>
	[PropertyBehavior(true)]
	public bool CanSend { get; set; }

	public static Boolean operator ==([CanBeNull] MessageChannelDescriptor? left, [CanBeNull] MessageChannelDescriptor? right)
	{
		return Equals(left, right);
	}

	public static Boolean operator !=([CanBeNull] MessageChannelDescriptor? left, [CanBeNull] MessageChannelDescriptor? right)
	{
		return !Equals(left, right);
	}

	public override Boolean Equals(Object? obj)
	{
		if (obj is null)
		{
			return false;
		}
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		// An exact type match is required, so a base descriptor never equals a derived one and
		// equality stays symmetric.
		if (obj.GetType() != GetType())
		{
			return false;
		}
		return Equals((MessageChannelDescriptor) obj);
	}

	public override Int32 GetHashCode()
	{
		unchecked
		{
			// The base hash is folded with each flag by multiplying by 397 and XOR-ing. For
			// example, a base hash of 1 with CanReceive true gives (1*397)^1 = 396. Overflow wraps
			// silently inside the unchecked block.
			var result = base.GetHashCode();
			result = (result * 397) ^ CanReceive.GetHashCode();
			result = (result * 397) ^ CanSend.GetHashCode();
			return result;
		}
	}

	#region ICloneable Members

	public override Object Clone()
	{
		return DeepClone();
	}

	#endregion

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue("CanReceive", CanReceive);
		info.AddValue("CanSend", CanSend);
	}

	protected Boolean Equals([NotNull] MessageChannelDescriptor other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// Base Info state must match as well as both flags.
		return base.Equals(other) && CanReceive == other.CanReceive && CanSend == other.CanSend;
	}

	[NotNull]
	private MessageChannelDescriptor DeepClone()
	{
		return new MessageChannelDescriptor(this);
	}
}

} // namespace BriviNex.BaseLib.Communication.Internal
