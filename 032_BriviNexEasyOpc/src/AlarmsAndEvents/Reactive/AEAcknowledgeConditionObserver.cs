using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
	/// <summary>
	/// An <see cref="System.IObserver{T}">observer</see> that acknowledges conditions to an alarm and event server.
	/// </summary>
	/// <remarks>
	/// This observer encapsulates the acknowledgement of multiple conditions on an <see cref="EasyAEClient"/>, where
	/// the operation arguments are passed in each call to <see cref="OnNext"/>.
	/// </remarks>
	/// <seealso cref="AEReactive"/>
	/// <seealso cref="IObserver{T}"/>
	[ComVisible(false)]
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	// (Because this class is also IDisposable and we don't want to suppress it.)
	[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Reactive.AEAcknowledgeConditionObserverInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]  // version:replace,
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	public sealed class AEAcknowledgeConditionObserver : AEReactive, IObserver<AEAcknowledgeConditionArguments>
	{
		/// <summary>
		/// The client that this object has obtained and uses.
		/// </summary>
		[CanBeNull]
		private EasyAEClient _client;

		#region Construction and Destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="AEAcknowledgeConditionObserver"/> class to be used with the
		/// specified client selector.
		/// </summary>
		public AEAcknowledgeConditionObserver()
			: this(DefaultClientSelector)
		{
		}

		/// <summary>
		/// Serializes the operations on the shared <see cref="EasyAEClient"/> object.
		/// </summary>
		[NotNull]
		private readonly object _serialize = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="AEAcknowledgeConditionObserver"/> class to be used with the
		/// specified client selector.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///   <para><i>clientSelector</i> is a <see langword="null" /> reference.</para>
		/// </exception>
		public AEAcknowledgeConditionObserver([NotNull] EasyAEClientSelector clientSelector)
			: base(clientSelector)
		{
			// The base constructor receives clientSelector before this check runs.
			ContractUtils.RequiresNotNull(clientSelector, "clientSelector");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AEAcknowledgeConditionObserver"/> class from another instance.
		/// </summary>
		/// <param name="acknowledgeConditionObserver"><see cref="AEAcknowledgeConditionObserver"/><b></b> instance to
		/// create a copy of.</param>
		/// <exception cref="ArgumentNullException">
		///   <para><i>acknowledgeConditionObserver</i> is a <see langword="null" /> reference.</para>
		/// </exception>
		public AEAcknowledgeConditionObserver([NotNull] AEAcknowledgeConditionObserver acknowledgeConditionObserver)
			: base(acknowledgeConditionObserver)
		{
			ContractUtils.RequiresNotNull(acknowledgeConditionObserver, "acknowledgeConditionObserver");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AEAcknowledgeConditionObserver"/> class from serialized data.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> object.</param>
		/// <param name="context"><see cref="StreamingContext"/> object.</param>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="info"/> is a <see langword="null" /> reference.</exception>
		private AEAcknowledgeConditionObserver([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
		}

		/// <summary>
		/// Destroys this instance.
		/// </summary>
		~AEAcknowledgeConditionObserver()
		{
			// The finalizer returns a client still held if OnCompleted was never called; it runs
			// without the lock.
			if (_client != null)
				ReturnClient(_client);
		}

		#endregion

		#region User-Defined Operators

		/// <summary>
		/// Indicates whether the values of two <see cref="AEAcknowledgeConditionObserver"/> objects are the same.
		/// </summary>
		/// <param name="left"><see cref="AEAcknowledgeConditionObserver"/><b></b> instance to compare.</param>
		public static bool operator ==([CanBeNull] AEAcknowledgeConditionObserver left, [CanBeNull] AEAcknowledgeConditionObserver right)
		{
			if (ReferenceEquals(left, right))
				return true;

			// Comparing with null uses ReferenceEquals, so this operator is not called again.
			if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
				return false;

			// Compare two non-null instances
			return left.Equals(right);
		}

		/// <summary>
		/// Indicates whether the values of two <see cref="AEAcknowledgeConditionObserver"/> objects are not the same.
		/// </summary>
		/// <param name="left"><see cref="AEAcknowledgeConditionObserver"/><b></b> instance to compare.</param>
		public static bool operator !=([CanBeNull] AEAcknowledgeConditionObserver left, [CanBeNull] AEAcknowledgeConditionObserver right)
		{
			return (!(left == right));
		}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Provides a set of static methods for creating <see cref="AEAcknowledgeConditionObserver"/> objects.
		/// </summary>
		/// <returns>Instance of <b>AEAcknowledgeConditionObserver</b> class.</returns>
		[NotNull]
		public static AEAcknowledgeConditionObserver Create()
		{
			ContractUtils.EnsuresNotNullResult<AEAcknowledgeConditionObserver>();
			return new AEAcknowledgeConditionObserver();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Indicates whether this instance and a specified <see cref="AEAcknowledgeConditionObserver"/> instance have
		/// the same value.
		/// </summary>
		/// <param name="other"><see cref="AEAcknowledgeConditionObserver"/> instance to
		/// compare.</param>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="other"/> is a <see langword="null" /> reference.</exception>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		private bool Equals([NotNull] AEAcknowledgeConditionObserver other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// Only the base observer properties are compared; the obtained client is ignored, so
			// two observers are equal whatever clients they hold.
			return
				// Check rest of the properties
				CheckObserverPropertiesEqual(other);
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		public override bool Equals(object obj)
		{
			// The exact type check makes the cast below safe and keeps Equals symmetric.
			if (obj == null || GetType() != obj.GetType())
				return false;

			var otherAcknowledgeConditionObserver = (AEAcknowledgeConditionObserver)obj;
			return Equals(otherAcknowledgeConditionObserver);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			int result;
			unchecked
			{
				// The hash depends only on the base class, consistent with Equals ignoring the
				// client.
				result = base.GetHashCode() ^ 0;
			}
			return result;
		}

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <returns>The object that is a copy of the current instance.</returns>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Provides the observer with a new data value for the observable sequence.
		/// </summary>
		/// <param name="value">Next element in the observable sequence.</param>
		public void OnNext([CanBeNull] AEAcknowledgeConditionArguments value)
		{
			// A null value is rejected even though the parameter is marked CanBeNull.
			PublicNoContract.RequiresNotNull(value, "value");

			lock (_serialize)
			{
				// The client is obtained lazily on the first value, and the lock ensures
				// concurrent calls obtain only one.
				if (_client == null)
					_client = ObtainClient();
			}

			// The acknowledge call runs outside the lock, so it can overlap a concurrent
			// OnCompleted that returns the same client.
			IEasyAEClientExtension2.AcknowledgeMultipleConditions(_client, new[] { value });
		}

		/// <summary>
		/// Notifies the observer that an exception has occurred.
		/// </summary>
		/// <param name="error">The exception.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public void OnError(Exception error)
		{
		}

		/// <summary>
		/// Notifies the observer that the provider has finished sending push-based notifications.
		/// </summary>
		public void OnCompleted()
		{
			// Return client
			lock (_serialize)
			{
				// After returning the client it is cleared, so a later OnNext obtains a new client
				// and a second OnCompleted does nothing.
				if (_client != null)
				{
					ReturnClient(_client);
					_client = null;
				}
			}
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Returns the data needed to serialize the object.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> object.</param>
		/// <param name="context"><see cref="StreamingContext"/> object.</param>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="info"/> is a <see langword="null" /> reference.</exception>
		[SecurityCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// Serialize the base class
			base.GetObjectData(info, context);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		private AEAcknowledgeConditionObserver DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<AEAcknowledgeConditionObserver>();
			// The copy starts with no client; it obtains its own on its first OnNext.
			return new AEAcknowledgeConditionObserver(this);
		}

		#endregion

		#region ObjectInvariant

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_serialize != null);
		}

		#endregion
	}
}
