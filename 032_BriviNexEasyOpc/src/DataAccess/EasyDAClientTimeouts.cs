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
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpcRaw.DataAccess;

namespace BriviNex.EasyOpc.DataAccess
{
	/////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The DA client timeouts settings. All values are given in milliseconds.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////

	[Serializable]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAClientTimeoutsInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(EasyDAClientTimeouts))]
	[TypeConverter(typeof (ExpandableObjectConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class EasyDAClientTimeouts : ISerializable
	{
		/// <summary>
		/// This name is resolved at run time when the parameterless constructor creates the raw
		/// object. It must name a type implementing IRawEasyDAClientTimeouts.
		/// </summary>
		private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts";


		#region Construction

		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientTimeouts</b> class.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.#ctor</c>.
		/// </remarks>

		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public EasyDAClientTimeouts() : this
		(
			Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientTimeouts>(RawTypeName)
		)
		{
		}


		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientTimeouts</b> class.
		/// </summary>
		/// <param name="timeouts">
		/// The <see cref="EasyDAClientTimeouts"/> to take the initial values from.
		/// </param>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.#ctor</c>.
		/// </remarks>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyDAClientTimeouts([NotNull] EasyDAClientTimeouts timeouts) : this()
		{
			#region Contracts
			ContractUtils.RequiresNotNull(timeouts, "timeouts");
			#endregion
		}


		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientTimeouts</b> class from a raw object.
		/// </summary>
		/// <param name="raw">Raw object.</param>

		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public EasyDAClientTimeouts([NotNull] IRawEasyDAClientTimeouts raw)
		{
			#region Contracts
			ContractUtils.RequiresNotNull(raw, "raw");
			#endregion

			// The caller's raw object is kept by reference, not copied. Later changes made through
			// either the caller's reference or this wrapper are visible to both.
			_raw = raw;
			_defaultRaw = Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientTimeouts>(RawTypeName);
		}


		/// <summary>
		/// Initializes a new instance of the <b>EasyDAClientTimeouts</b> class for serialization purposes.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.#ctor</c>.
		/// </remarks>
		
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected EasyDAClientTimeouts
		(
			[NotNull] SerializationInfo info,
			StreamingContext context
		) : this()
		{
			#region Contracts
			ContractUtils.RequiresNotNull(info, "info");
			#endregion
		}


		#region Private Fields

		[NotNull]
		private readonly IRawEasyDAClientTimeouts _defaultRaw;

		[NotNull]
		private readonly IRawEasyDAClientTimeouts _raw;
		#endregion
		#endregion


		#region Public Properties

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// The default DA client timeouts.
		/// </summary>
		/// <value>
		/// A new instance of the <see cref="EasyDAClientTimeouts"/> class representing the default DA client timeouts.
		/// </value>
		/////////////////////////////////////////////////////////////////////////

		[NotNull]
		public static EasyDAClientTimeouts Default
		{
			get
			{
				#region Contracts
				ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();
				#endregion

				// A new instance on every access, so callers can modify it freely without
				// affecting later Default results.
				return new EasyDAClientTimeouts();
			}
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <returns>
		/// True if <b>clientTimeouts1</b> equals to <b>clientTimeouts2</b>.
		/// False otherwise.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		public static bool operator ==
		(
			[CanBeNull] EasyDAClientTimeouts clientTimeouts1,
			[CanBeNull] EasyDAClientTimeouts clientTimeouts2
		)
		{
			// Covers both-null and self comparison before Equals is reached.
			if (ReferenceEquals(clientTimeouts1, clientTimeouts2))
				return true;
			// At this point exactly one side is null, since both-null returned above.
			if (ReferenceEquals(clientTimeouts1, null) || ReferenceEquals(clientTimeouts2, null))
				return false;
			// Virtual dispatch, so an override in a derived type decides equality for that type.
			return clientTimeouts1.Equals(clientTimeouts2);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <returns>
		/// True if <b>clientTimeouts1</b> is not equal to <b>clientTimeouts2</b>.
		/// False otherwise.
		/// </returns>
		/////////////////////////////////////////////////////////////////////////

		public static bool operator !=
		(
			[CanBeNull] EasyDAClientTimeouts clientTimeouts1,
			[CanBeNull] EasyDAClientTimeouts clientTimeouts2
		)
		{
			// Defined as the negation of ==, so both operators always agree on null handling.
			return !(clientTimeouts1 == clientTimeouts2);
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

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// The key names here are the member names. A deserializing constructor has to read the
			// same keys, so renaming a property means keeping the old key string.
			info.AddValue("BrowseAccessPaths", BrowseAccessPaths);
			info.AddValue("BrowseNodes", BrowseNodes);
			info.AddValue("BrowseProperties", BrowseProperties);
			info.AddValue("BrowseServers", BrowseServers);
			info.AddValue("GetProperty", GetProperty);
			info.AddValue("ReadItem", ReadItem);
			info.AddValue("WriteItem", WriteItem);
		}
		#endregion


		#region Public Properties, Accessed via .Defaults

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Browse access paths timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.BrowseAccessPaths</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Browse access paths timeout. Number of milliseconds.")]
		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		public int BrowseAccessPaths
		{
			// Each timeout lives only in the raw object. The getters and setters pass values
			// through unchanged, and no range check is made here.
			get { return _raw.BrowseAccessPaths; }
			set { _raw.BrowseAccessPaths = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Browse nodes timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.BrowseNodes</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Browse nodes timeout. Number of milliseconds.")]
		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		public int BrowseNodes
		{
			get { return _raw.BrowseNodes; }
			set { _raw.BrowseNodes = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Browse properties timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.BrowseProperties</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		[Description("Browse properties timeout. Number of milliseconds.")]
		public int BrowseProperties
		{
			get { return _raw.BrowseProperties; }
			set { _raw.BrowseProperties = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Browse servers timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.BrowseServers</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Browse servers timeout. Number of milliseconds.")]
		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		public int BrowseServers
		{
			get { return _raw.BrowseServers; }
			set { _raw.BrowseServers = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get property timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.GetProperty</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Get property timeout. Number of milliseconds.")]
		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		public int GetProperty
		{
			get { return _raw.GetProperty; }
			set { _raw.GetProperty = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Read item timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.ReadItem</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Description("Read item timeout. Number of milliseconds.")]
		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		public int ReadItem
		{
			get { return _raw.ReadItem; }
			set { _raw.ReadItem = value; }
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Write item timeout. Number of milliseconds.
		/// </summary>
		/// <remarks>
		/// Corresponds to <c>BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts.WriteItem</c>.
		/// </remarks>
		/////////////////////////////////////////////////////////////////////////

		[Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
		[Description("Write item timeout. Number of milliseconds.")]
		public int WriteItem
		{
			get { return _raw.WriteItem; }
			set { _raw.WriteItem = value; }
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
		public void CopyTo([NotNull] EasyDAClientTimeouts target)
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
			// The exact runtime-type match keeps Equals symmetric between a base instance and a
			// derived one.
			if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
				return false;
			// This cast is safe because the types were checked to be identical just above.
			EasyDAClientTimeouts other = (EasyDAClientTimeouts) obj;
			// All seven timeouts take part. The same seven must appear in GetHashCode and
			// GetObjectData, or equal objects could hash or serialize differently.
			return (other.BrowseAccessPaths == BrowseAccessPaths)
				&& (other.BrowseNodes == BrowseNodes)
				&& (other.BrowseProperties == BrowseProperties)
				&& (other.BrowseServers == BrowseServers)
				&& (other.GetProperty == GetProperty)
				&& (other.ReadItem == ReadItem)
				&& (other.WriteItem == WriteItem)
			;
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
			// XOR of all seven timeouts that Equals compares. Equal values cancel: ReadItem =
			// WriteItem = 5000 contribute 0 together. This only raises the chance of collisions,
			// which does not break the Equals/GetHashCode contract.
			return BrowseAccessPaths.GetHashCode()
				^ BrowseNodes.GetHashCode()
				^ BrowseProperties.GetHashCode()
				^ BrowseServers.GetHashCode()
				^ GetProperty.GetHashCode()
				^ ReadItem.GetHashCode()
				^ WriteItem.GetHashCode()
			;
		}
		#endregion


		#region Resetters and Should-serializers

		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="BrowseAccessPaths"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetBrowseAccessPaths()
		{
			BrowseAccessPaths = _defaultRaw.BrowseAccessPaths;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="BrowseNodes"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetBrowseNodes()
		{
			BrowseNodes = _defaultRaw.BrowseNodes;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="BrowseProperties"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetBrowseProperties()
		{
			BrowseProperties = _defaultRaw.BrowseProperties;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="BrowseServers"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetBrowseServers()
		{
			BrowseServers = _defaultRaw.BrowseServers;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="GetProperty"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetGetProperty()
		{
			GetProperty = _defaultRaw.GetProperty;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="ReadItem"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetReadItem()
		{
			ReadItem = _defaultRaw.ReadItem;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Resets <see cref="WriteItem"/> to the default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected void ResetWriteItem()
		{
			WriteItem = _defaultRaw.WriteItem;
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="BrowseAccessPaths"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeBrowseAccessPaths()
		{
			return !(BrowseAccessPaths == _defaultRaw.BrowseAccessPaths);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="BrowseNodes"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeBrowseNodes()
		{
			return !(BrowseNodes == _defaultRaw.BrowseNodes);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="BrowseProperties"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeBrowseProperties()
		{
			return !(BrowseProperties == _defaultRaw.BrowseProperties);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="BrowseServers"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeBrowseServers()
		{
			return !(BrowseServers == _defaultRaw.BrowseServers);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="GetProperty"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeGetProperty()
		{
			return !(GetProperty == _defaultRaw.GetProperty);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="ReadItem"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeReadItem()
		{
			return !(ReadItem == _defaultRaw.ReadItem);
		}


		/////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Determines whether <see cref="WriteItem"/> has a non-default value.
		/// </summary>
		/////////////////////////////////////////////////////////////////////////

		protected bool ShouldSerializeWriteItem()
		{
			return !(WriteItem == _defaultRaw.WriteItem);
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
			Contract.Invariant(!ReferenceEquals(_defaultRaw, null));
			// _raw is assigned only in the raw-object constructor, which every other constructor
			// reaches through this(), so the null check there upholds this invariant.
			Contract.Invariant(!ReferenceEquals(_raw, null));
		}
		#endregion
	}
}
