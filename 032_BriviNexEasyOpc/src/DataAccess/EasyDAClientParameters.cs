using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpcRaw;
using BriviNex.EasyOpcRaw.DataAccess;

namespace BriviNex.EasyOpc.DataAccess
{
	/////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The DA client parameters.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////

	[Serializable]
	[Designable]
	[TypeConverter(typeof (ExpandableObjectConverter))]
	public class EasyDAClientParameters : EasyClientParameters
	{
		/// <summary>
		/// This name is resolved at run time by CreateRaw. A rename in the raw assembly will not be
		/// caught at compile time.
		/// </summary>
		private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters";


		#region Construction

		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientParameters</b> class.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.#ctor</c>.
		/// </remarks>

		public EasyDAClientParameters()
		{
		}


		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientParameters</b> class.
		/// </summary>
		/// <param name="clientParameters">
		/// The <see cref="EasyDAClientParameters"/> to take the initial values from.
		/// </param>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.#ctor</c>.
		/// </remarks>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters)
			: base(clientParameters)
		{
			#region Contracts
			// The null check runs only after base(clientParameters) has already received the
			// argument, so the base constructor sees a null first.
			ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
			#endregion
		}


		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientParameters</b> class for serialization purposes.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.#ctor</c>.
		/// </remarks>
		
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected EasyDAClientParameters
		(
			[NotNull] SerializationInfo info,
			StreamingContext context
		)
			: base(info, context)
		{
			#region Contracts
			// The base serialization constructor runs before this check, so it receives info
			// unchecked.
			ContractUtils.RequiresNotNull(info, "info");
			#endregion
		}


		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientParameters</b> class from a raw object.
		/// </summary>
		/// <param name="raw">Raw object.</param>

		internal EasyDAClientParameters([NotNull] IRawEasyDAClientParameters raw)
			: base(raw)
		{
			#region Contracts
			// As with the other constructors, base(raw) runs before this check.
			ContractUtils.RequiresNotNull(raw, "raw");
			#endregion
		}
		#endregion


		#region Public Properties

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// The default DA client parameters.
		/// </summary>
		/// <value>
		/// A new instance of the <see cref="EasyDAClientParameters"/> class representing the default DA client parameters.
		/// </value>
		/////////////////////////////////////////////////////////////////////////

		[NotNull]
		public static EasyDAClientParameters Default
		{
			get
			{
				#region Contracts
				ContractUtils.EnsuresNotNullResult<EasyDAClientParameters>();
				#endregion

				// Each access returns a fresh instance, so changing the returned object never
				// alters what later callers get from Default.
				return new EasyDAClientParameters();
			}
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <returns>
		/// True if <b>clientParameters1</b> equals to <b>clientParameters2</b>.
		/// False otherwise.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		public static bool operator ==
		(
			[CanBeNull] EasyDAClientParameters clientParameters1,
			[CanBeNull] EasyDAClientParameters clientParameters2
		)
		{
			// Covers two nulls and an instance compared with itself, so MembersEqual never runs
			// for that case.
			if (ReferenceEquals(clientParameters1, clientParameters2))
				return true;
			// Exactly one side is null here, because two nulls were caught above. Returning early
			// keeps Equals from being called on a null receiver.
			if (ReferenceEquals(clientParameters1, null) || ReferenceEquals(clientParameters2, null))
				return false;
			// This defers to the virtual Equals, so a derived runtime type takes part in the
			// comparison even though the operator is bound statically.
			return clientParameters1.Equals(clientParameters2);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <returns>
		/// True if <b>clientParameters1</b> is not equal to <b>clientParameters2</b>.
		/// False otherwise.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		public static bool operator !=
		(
			[CanBeNull] EasyDAClientParameters clientParameters1,
			[CanBeNull] EasyDAClientParameters clientParameters2
		)
		{
			// Defined through == so the two operators cannot disagree, including when either side
			// or both sides are null.
			return !(clientParameters1 == clientParameters2);
		}
		#endregion


		#region ISerializable Members

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		/////////////////////////////////////////////////////////////////////////

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			#region Contracts
			ContractUtils.RequiresNotNull(info, "info");
			#endregion

			base.GetObjectData(info, context);
		}
		#endregion


		#region Public Properties, Accessed via .Defaults

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Topic processing interval timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.TopicProcessingIntervalTimeout</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Editor("BriviNex.EasyOpc.Design.OpcNonNullMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		[Description("Topic processing interval timeout. Number of milliseconds.")]
		public int TopicProcessingIntervalTimeout
		{
			// Every DA property reads and writes straight through to the raw object. This class
			// stores no copy, so two wrappers over one raw object see each other's changes.
			get { return Raw.TopicProcessingIntervalTimeout; }
			set { Raw.TopicProcessingIntervalTimeout = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Topic processing total timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.TopicProcessingTotalTimeout</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Editor("BriviNex.EasyOpc.Design.OpcNonNullMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		[Description("Topic processing total timeout. Number of milliseconds.")]
		public int TopicProcessingTotalTimeout
		{
			get { return Raw.TopicProcessingTotalTimeout; }
			set { Raw.TopicProcessingTotalTimeout = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Number of buckets per decade of percent deadband.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.PercentDeadbandBucketsPerDecade</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Number of buckets per decade of percent deadband.")]
		public float PercentDeadbandBucketsPerDecade
		{
			// Float-valued. Equality and the should-serializer use exact float comparison against
			// the raw default.
			get { return Raw.PercentDeadbandBucketsPerDecade; }
			set { Raw.PercentDeadbandBucketsPerDecade = value; }
		}



		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Number of buckets per decade of update rate.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.UpdateRateBucketsPerDecade</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Number of buckets per decade of update rate.")]
		public float UpdateRateBucketsPerDecade
		{
			get { return Raw.UpdateRateBucketsPerDecade; }
			set { Raw.UpdateRateBucketsPerDecade = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Indicates whether the element names in the OPC server are case sensitive.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.ElementNameCaseSensitive</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Indicates whether the element names in the OPC server are case sensitive.")]
		public bool ElementNameCaseSensitive
		{
			get { return Raw.ElementNameCaseSensitive; }
			set { Raw.ElementNameCaseSensitive = value; }
		}



		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Size of the internal queue that holds requests related to operations on OPC items.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.RequestQueueSize</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Size of the internal queue that holds requests related to operations on OPC items.")]
		public int RequestQueueSize
		{
			get { return Raw.RequestQueueSize; }
			set { Raw.RequestQueueSize = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Size of the internal queue that holds callback data from the OPC server.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.LinkCallbackQueueSize</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Size of the internal queue that holds callback data from the OPC server.")]
		public int LinkCallbackQueueSize
		{
			get { return Raw.LinkCallbackQueueSize; }
			set { Raw.LinkCallbackQueueSize = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Size of the internal queue that holds responses related to operations on OPC items.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.ResponseQueueSize</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Size of the internal queue that holds responses related to operations on OPC items.")]
		public int ResponseQueueSize
		{
			get { return Raw.ResponseQueueSize; }
			set { Raw.ResponseQueueSize = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Number of nodes requested in one call when browsing for OPC branches or leaves. 
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.BrowseNodesChunk</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")]
		public int BrowseNodesChunk
		{
			get { return Raw.BrowseNodesChunk; }
			set { Raw.BrowseNodesChunk = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Topic retrial period. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters.TopicRetrialPeriod</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Topic retrial period. Number of milliseconds.")]
		[Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		public int TopicRetrialPeriod
		{
			get { return Raw.TopicRetrialPeriod; }
			set { Raw.TopicRetrialPeriod = value; }
		}
		#endregion


		#region Public Methods

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Copies the other object to this object.
		/// </summary>
		/// <param name="target">Where to copy to.</param>
		/////////////////////////////////////////////////////////////////////////

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void CopyTo([NotNull] EasyDAClientParameters target)
		{
			#region Contracts
			ContractUtils.RequiresNotNull(target, "target");
			#endregion
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether this instance and a specified object are equal,
		/// using the same semantics as by comparing operators.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>
		/// True if <b>obj</b> and this instance are the same type and represent the same value; otherwise, false.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		public override bool Equals([CanBeNull] object obj)
		{
			// The comparison requires the exact runtime type, not just assignability. A derived
			// instance never equals a base instance, even with the same member values, which keeps
			// Equals symmetric.
			if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
				return false;
			// The cast cannot fail, because the runtime types were just shown to be identical.
			return MembersEqual((EasyDAClientParameters) obj);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		public override int GetHashCode()
		{
			// XOR of the base hash and every member that MembersEqual compares, so equal instances
			// hash equally. Any member added to MembersEqual must be added here as well. XOR is
			// order-free and equal terms cancel: RequestQueueSize = ResponseQueueSize = 100
			// contribute 100 ^ 100 = 0, and swapping two int values leaves the hash unchanged.
			// That is allowed, because only equal objects need equal hashes.
			return base.GetHashCode()
				^ BrowseNodesChunk.GetHashCode()
				^ ElementNameCaseSensitive.GetHashCode()
				^ LinkCallbackQueueSize.GetHashCode()
				^ PercentDeadbandBucketsPerDecade.GetHashCode()
				^ RequestQueueSize.GetHashCode()
				^ ResponseQueueSize.GetHashCode()
				^ TopicProcessingIntervalTimeout.GetHashCode()
				^ TopicProcessingTotalTimeout.GetHashCode()
				^ TopicRetrialPeriod.GetHashCode()
				^ UpdateRateBucketsPerDecade.GetHashCode()
			;
		}
		#endregion


		#region Protected Methods

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Creates the underlying raw object.
		/// </summary>
		/// <returns>
		/// The newly allocated raw object.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		[NotNull]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override IRawEasyClientParameters CreateRaw()
		{
			#region Contracts
			ContractUtils.EnsuresNotNullResult<IRawEasyClientParameters>();
			#endregion

			// The raw type is created by name from the raw assembly rather than referenced
			// directly. RawTypeName must match that type's full name exactly, and the created
			// object must implement IRawEasyDAClientParameters, because the Raw and DefaultRaw
			// casts below rely on it.
			return EasyOpc.Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientParameters>(RawTypeName);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns a value indicating whether this instance is equal to a specified object,
		/// when comparing the members only.
		/// </summary>
		/// <param name="clientParameters">Another object to compare to.</param>
		/// <returns>
		/// True if the values of the respective members are the same; otherwise, false.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool MembersEqual([NotNull] EasyDAClientParameters clientParameters)
		{
			#region Contracts
			ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
			#endregion

			// The base members are compared first, so a mismatch there skips the DA-specific
			// checks. The member list here must stay in step with GetHashCode.
			return base.MembersEqual(clientParameters)
				&& (BrowseNodesChunk == clientParameters.BrowseNodesChunk)
				&& (ElementNameCaseSensitive == clientParameters.ElementNameCaseSensitive)
				&& (LinkCallbackQueueSize == clientParameters.LinkCallbackQueueSize)
				&& (PercentDeadbandBucketsPerDecade == clientParameters.PercentDeadbandBucketsPerDecade)
				&& (RequestQueueSize == clientParameters.RequestQueueSize)
				&& (ResponseQueueSize == clientParameters.ResponseQueueSize)
				&& (TopicProcessingIntervalTimeout == clientParameters.TopicProcessingIntervalTimeout)
				&& (TopicProcessingTotalTimeout == clientParameters.TopicProcessingTotalTimeout)
				&& (TopicRetrialPeriod == clientParameters.TopicRetrialPeriod)
				&& (UpdateRateBucketsPerDecade == clientParameters.UpdateRateBucketsPerDecade)
			;
		}
		#endregion


		#region Resetters and Should-serializers

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="TopicProcessingIntervalTimeout"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetTopicProcessingIntervalTimeout()
		{
			// Setting through the public property routes the value to Raw, so a reset looks like
			// any other assignment to the raw object.
			TopicProcessingIntervalTimeout = DefaultRaw.TopicProcessingIntervalTimeout;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="TopicProcessingIntervalTimeout"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeTopicProcessingIntervalTimeout()
		{
			// The designer serializes only values that differ from the raw default. A value set
			// back to the default is therefore treated as unset.
			return !(TopicProcessingIntervalTimeout == DefaultRaw.TopicProcessingIntervalTimeout);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="TopicProcessingTotalTimeout"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetTopicProcessingTotalTimeout()
		{
			TopicProcessingTotalTimeout = DefaultRaw.TopicProcessingTotalTimeout;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="TopicProcessingTotalTimeout"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeTopicProcessingTotalTimeout()
		{
			return !(TopicProcessingTotalTimeout == DefaultRaw.TopicProcessingTotalTimeout);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="PercentDeadbandBucketsPerDecade"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetPercentDeadbandBucketsPerDecade()
		{
			PercentDeadbandBucketsPerDecade = DefaultRaw.PercentDeadbandBucketsPerDecade;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="PercentDeadbandBucketsPerDecade"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializePercentDeadbandBucketsPerDecade()
		{
			// An exact float comparison. A value that only rounds to the default still counts as
			// non-default and is serialized.
			return !(PercentDeadbandBucketsPerDecade == DefaultRaw.PercentDeadbandBucketsPerDecade);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="UpdateRateBucketsPerDecade"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetUpdateRateBucketsPerDecade()
		{
			UpdateRateBucketsPerDecade = DefaultRaw.UpdateRateBucketsPerDecade;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="UpdateRateBucketsPerDecade"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeUpdateRateBucketsPerDecade()
		{
			return !(UpdateRateBucketsPerDecade == DefaultRaw.UpdateRateBucketsPerDecade);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="ElementNameCaseSensitive"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetElementNameCaseSensitive()
		{
			ElementNameCaseSensitive = DefaultRaw.ElementNameCaseSensitive;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="ElementNameCaseSensitive"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeElementNameCaseSensitive()
		{
			return !(ElementNameCaseSensitive == DefaultRaw.ElementNameCaseSensitive);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="RequestQueueSize"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetRequestQueueSize()
		{
			RequestQueueSize = DefaultRaw.RequestQueueSize;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="RequestQueueSize"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeRequestQueueSize()
		{
			return !(RequestQueueSize == DefaultRaw.RequestQueueSize);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="LinkCallbackQueueSize"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetLinkCallbackQueueSize()
		{
			LinkCallbackQueueSize = DefaultRaw.LinkCallbackQueueSize;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="LinkCallbackQueueSize"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeLinkCallbackQueueSize()
		{
			return !(LinkCallbackQueueSize == DefaultRaw.LinkCallbackQueueSize);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="ResponseQueueSize"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetResponseQueueSize()
		{
			ResponseQueueSize = DefaultRaw.ResponseQueueSize;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="ResponseQueueSize"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeResponseQueueSize()
		{
			return !(ResponseQueueSize == DefaultRaw.ResponseQueueSize);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="BrowseNodesChunk"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetBrowseNodesChunk()
		{
			BrowseNodesChunk = DefaultRaw.BrowseNodesChunk;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="BrowseNodesChunk"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeBrowseNodesChunk()
		{
			return !(BrowseNodesChunk == DefaultRaw.BrowseNodesChunk);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="TopicRetrialPeriod"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetTopicRetrialPeriod()
		{
			TopicRetrialPeriod = DefaultRaw.TopicRetrialPeriod;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="TopicRetrialPeriod"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeTopicRetrialPeriod()
		{
			return !(TopicRetrialPeriod == DefaultRaw.TopicRetrialPeriod);
		}
		#endregion


		#region Contract invariant method and related members

		/// <summary>
		/// Used for defining object invariants.
		/// </summary>

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}


		[NotNull]
		private IRawEasyDAClientParameters DefaultRaw
		{
			get
			{
				#region Contracts
				ContractUtils.EnsuresNotNullResult<IRawEasyDAClientParameters>();
				#endregion

				// This cast assumes the base holds a DA raw object. That holds when the base's raw
				// objects come from CreateRaw, which always creates IRawEasyDAClientParameters.
				return (IRawEasyDAClientParameters) base.DefaultRaw;
			}
		}


		[NotNull]
		private IRawEasyDAClientParameters Raw
		{
			get
			{
				#region Contracts
				ContractUtils.EnsuresNotNullResult<IRawEasyDAClientParameters>();
				#endregion

				// The same assumption as DefaultRaw. A base constructed from a raw object of
				// another type would fail here with InvalidCastException on the first property
				// access.
				return (IRawEasyDAClientParameters) base.Raw;
			}
		}
		#endregion
	}
}
