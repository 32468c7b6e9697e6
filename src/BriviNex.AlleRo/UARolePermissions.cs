using BriviNex.BaseLib.Runtime.Serialization.Extensions;
namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Specifies a role and the permissions assigned to that role.
	/// </summary>
	/// <seealso cref="BriviNex.EasyOpc.UA.UAPermissions"/>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(
		typeof(BriviNex.EasyOpc.UA.ComTypes._UARolePermissions))]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("1C227639-0531-48B1-8ED7-A006AB5DDAA6")]
	[System.CLSCompliant(true)]
	[System.Serializable]
	[System.ComponentModel.Description("Specifies a role and the permissions assigned to that role.")]
	[BriviNex.BaseLib.Annotations.Designable]
	[System.ComponentModel.DisplayName("OPC-UA Role Permissions")]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.UARolePermissionsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Instances(typeof(BriviNex.EasyOpc.UA.UARolePermissions))]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class UARolePermissions :
		BriviNex.BaseLib.Info, BriviNex.EasyOpc.UA.ComTypes._UARolePermissions
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public UARolePermissions()
			: this(BriviNex.EasyOpc.UA.AddressSpace.UANodeId.Null, BriviNex.EasyOpc.UA.UAPermissions.None)
		{
		}

		/// <summary>
		/// Role Id and Permissions constructor.
		/// </summary>
		/// <exception cref="global::System.ArgumentNullException"><i>roleId</i> is a <c>null</c> reference.</exception>
		public UARolePermissions([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.AddressSpace.UANodeId roleId,
			BriviNex.EasyOpc.UA.UAPermissions permissions)
		{
			// Only the role id is checked. Permissions is a value type and is stored through its
			// setter, which does not check the value.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(roleId, nameof(roleId));

			_roleId = roleId;
			Permissions = permissions;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <exception cref="global::System.ArgumentNullException"><i>rolePermissions</i> is a <c>null</c> reference.</exception>
		public UARolePermissions([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.UARolePermissions rolePermissions)
			: this(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(rolePermissions, nameof(rolePermissions)).RoleId
					.TypedClone(),
				BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(rolePermissions, nameof(rolePermissions)).Permissions)
		{
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <exception cref="global::System.ArgumentNullException"><i>info</i> is a <c>null</c> reference.</exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Critical Code Smell", "S4275:Getters and setters should access the expected fields", Justification = "Initialization")]
		private UARolePermissions([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// The keys "RoleId" and "Permissions" must match the names used in GetObjectData. A
			// missing or null RoleId fails here, so _roleId stays non-null after deserialization.
			_roleId = info.GetObjectNotNull<BriviNex.EasyOpc.UA.AddressSpace.UANodeId>(nameof(RoleId));
			Permissions = info.GetObject<BriviNex.EasyOpc.UA.UAPermissions>(nameof(Permissions));
		}

		#endregion
		#region Public Static Properties

		/// <summary>
		/// Base configuration of the "Anonymous" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseAnonymous
		{
			get
			{
				// Each preset getter builds a new instance, so callers may change the result
				// freely. Anonymous gets no permissions at all.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.Anonymous,
						BriviNex.EasyOpc.UA.UAPermissions.None);
			}
		}

		/// <summary>
		/// Base configuration of the "Authenticated User" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseAuthenticatedUser
		{
			get
			{
				// Same mask as BaseTrustedApplication: both grant only ViewBasic.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.AuthenticatedUser,
						BriviNex.EasyOpc.UA.UAPermissions.ViewBasic);
			}
		}

		/// <summary>
		/// Base configuration of the "Configure Admin" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseConfigureAdmin
		{
			get
			{
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.ConfigureAdmin,
						BriviNex.EasyOpc.UA.UAPermissions.Browse |
						BriviNex.EasyOpc.UA.UAPermissions.WriteAttribute |
						BriviNex.EasyOpc.UA.UAPermissions.WriteHistorizing |
						BriviNex.EasyOpc.UA.UAPermissions.Read |
						BriviNex.EasyOpc.UA.UAPermissions.Write |
						BriviNex.EasyOpc.UA.UAPermissions.Call);
			}
		}

		/// <summary>
		/// Base configuration of the "Engineer" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseEngineer
		{
			get
			{
				// Engineer equals BaseConfigureAdmin plus ReadHistory and ReceiveEvents. Keep the
				// two in step when changing either one.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.Engineer,
						BriviNex.EasyOpc.UA.UAPermissions.Browse |
						BriviNex.EasyOpc.UA.UAPermissions.WriteAttribute |
						BriviNex.EasyOpc.UA.UAPermissions.WriteHistorizing |
						BriviNex.EasyOpc.UA.UAPermissions.Read |
						BriviNex.EasyOpc.UA.UAPermissions.Write |
						BriviNex.EasyOpc.UA.UAPermissions.ReadHistory |
						BriviNex.EasyOpc.UA.UAPermissions.ReceiveEvents |
						BriviNex.EasyOpc.UA.UAPermissions.Call);
			}
		}

		/// <summary>
		/// Base configuration of the "Observer" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseObserver
		{
			get
			{
				// Observer gets ViewRegular, where the authenticated-user and trusted-application
				// presets get ViewBasic.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.Observer,
						BriviNex.EasyOpc.UA.UAPermissions.ViewRegular);
			}
		}

		/// <summary>
		/// Base configuration of the "Operator" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseOperator
		{
			get
			{
				// Operator equals BaseSupervisor plus Write.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.Operator,
						BriviNex.EasyOpc.UA.UAPermissions.Browse |
						BriviNex.EasyOpc.UA.UAPermissions.Read |
						BriviNex.EasyOpc.UA.UAPermissions.Write |
						BriviNex.EasyOpc.UA.UAPermissions.ReadHistory |
						BriviNex.EasyOpc.UA.UAPermissions.ReceiveEvents |
						BriviNex.EasyOpc.UA.UAPermissions.Call);
			}
		}

		/// <summary>
		/// Base configuration of the "Security Admin" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseSecurityAdmin
		{
			get
			{
				// Compared with BaseConfigureAdmin, SecurityAdmin adds ReadRolePermissions and
				// WriteRolePermissions and lacks WriteHistorizing.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.SecurityAdmin,
						BriviNex.EasyOpc.UA.UAPermissions.Browse |
						BriviNex.EasyOpc.UA.UAPermissions.ReadRolePermissions |
						BriviNex.EasyOpc.UA.UAPermissions.WriteAttribute |
						BriviNex.EasyOpc.UA.UAPermissions.WriteRolePermissions |
						BriviNex.EasyOpc.UA.UAPermissions.Read |
						BriviNex.EasyOpc.UA.UAPermissions.Write |
						BriviNex.EasyOpc.UA.UAPermissions.Call);
			}
		}

		/// <summary>
		/// Base configuration of the "Supervisor" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseSupervisor
		{
			get
			{
				// Supervisor can read, browse, read history, receive events and call, but has no
				// write permission of any kind.
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.Supervisor,
						BriviNex.EasyOpc.UA.UAPermissions.Browse |
						BriviNex.EasyOpc.UA.UAPermissions.Read |
						BriviNex.EasyOpc.UA.UAPermissions.ReadHistory |
						BriviNex.EasyOpc.UA.UAPermissions.ReceiveEvents |
						BriviNex.EasyOpc.UA.UAPermissions.Call);
			}
		}

		/// <summary>
		/// Base configuration of the "Trusted Application" role.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		public static BriviNex.EasyOpc.UA.UARolePermissions BaseTrustedApplication
		{
			get
			{
				return
					new BriviNex.EasyOpc.UA.UARolePermissions(
						BriviNex.EasyOpc.UA.Security.Subject.UASecurityRoles.TrustedApplication,
						BriviNex.EasyOpc.UA.UAPermissions.ViewBasic);
			}
		}

		#endregion
		#region Public Static Methods

		/// <summary>
		/// Equality operator. Returns <c>true</c> if given objects are equal, <c>false</c> otherwise.
		/// </summary>
		/// <param name="left">Left operand to compare, or a <c>null</c> reference.</param>
		/// <param name="right">Right operand to compare, or a <c>null</c> reference.</param>
		/// <returns>
		/// <b>true</b> if the parameters are equal (or both are <c>null</c>),
		/// <b>false</b> if they are not equal (e.g. one or other are <c>null</c>).
		/// </returns>
		public static bool operator ==([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UARolePermissions left,
			[JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UARolePermissions right)
		{
			// Same null handling as UALocalizedText: two nulls are equal, one null is unequal, and
			// "is null" avoids calling this operator again.
			if (ReferenceEquals(left, right))
				return true;
			if (left is null || right is null)
				return false;
			return left.Equals(right);
		}

		/// <summary>
		/// Inequality operator. Returns <c>false</c> if given objects are equal, <c>true</c> otherwise; e.g. returns <c>true</c> one exactly one
		/// of the given objects is a <c>null</c> reference.
		/// </summary>
		/// <param name="left">Left operand to compare, or a <c>null</c> reference.</param>
		/// <param name="right">Right operand to compare, or a <c>null</c> reference.</param>
		/// <returns>
		/// <b>false</b> if the parameters are equal (or both are <c>null</c>),
		/// <b>true</b> if they are not equal (e.g. one or other are <c>null</c>).
		/// </returns>
		public static bool operator !=([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UARolePermissions left,
			[JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UARolePermissions right)
		{
			return !(left == right);
		}

		#endregion
		#region Public Instance Properties

		/// <summary>
		/// A set of permissions to filter.
		/// </summary>
		/// <exception name="global::System.ComponentModel.InvalidEnumArgumentException">
		/// Attempted to set the property outside its range.</exception>
		[System.ComponentModel.DefaultValue(BriviNex.EasyOpc.UA.UAPermissions.None)]
		[System.ComponentModel.Description("A mask specifying which permissions are available to the role.")]
		[System.ComponentModel.Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
			"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[System.ComponentModel.DisplayName("Permissions")]
		[System.ComponentModel.DataAnnotations.Display(Order = 2)]
		[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
		[BriviNex.BaseLib.Testing.ValidValues(typeof(BriviNex.EasyOpc.UA.UAPermissions))]
		public BriviNex.EasyOpc.UA.UAPermissions Permissions
		{
			[JetBrains.Annotations.Pure]
			[BriviNex.BaseLib.Annotations.ThrowsNothing]
			get { return _permissions; }
			[BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ComponentModel.InvalidEnumArgumentException))]
			set { _permissions = value; }
		}

		/// <summary>
		/// A node Id of the object representing the role.
		/// </summary>
		/// <exception name="global::System.ArgumentNullException">Attempted to set the property to <c>null</c>.</exception>
		[System.Runtime.Serialization.DataMember]
		[System.ComponentModel.Description("The node Id of the role object.")]
		[System.ComponentModel.DisplayName("Role ID")]
		[System.ComponentModel.DataAnnotations.Display(Order = 1)]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(global::System.ArgumentNullException))]
		[BriviNex.BaseLib.Testing.PropertyBehavior(true)]
		[BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[BriviNex.BaseLib.Testing.ValidValues(typeof(BriviNex.EasyOpc.UA.AddressSpace.UANodeId))]
		public BriviNex.EasyOpc.UA.AddressSpace.UANodeId RoleId
		{
			[BriviNex.BaseLib.Annotations.ThrowsNothing]
			get { return _roleId; }
			[BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
			set
			{
				BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

				_roleId = value;
			}
		}

		#endregion
		#region Public Instance Methods

		/// <summary>
		/// Equality with another object.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		public override bool Equals(object obj)
		{
			// Exact type match is required before the typed comparison, so null or any other type
			// is never equal.
			if (obj is null || GetType() != obj.GetType())
				return false;
			var other = (BriviNex.EasyOpc.UA.UARolePermissions) obj;
			return Equals(other);
		}

		/// <summary>
		/// Equality with another instance.
		/// </summary>
		/// <param name="other">Another instance to compare to.</param>
		public bool Equals([JetBrains.Annotations.CanBeNull] BriviNex.EasyOpc.UA.UARolePermissions other)
		{
			if (other is null) // this is an optimization
				return false;

			// Only RoleId and Permissions take part here. Unlike UALocalizedText, the base class
			// comparison is not consulted.
			return other.RoleId == RoleId
				&& other.Permissions == Permissions
				;
		}

		/// <summary>
		/// Hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash uses the same two members as Equals. Both are settable, so an instance must
			// not be changed while it is a key in a hashed collection.
			return global::System.HashCode.Combine(RoleId, Permissions);
		}

		/// <summary>
		/// Returns a string that represents the structure for debugging purposes.
		/// </summary>
		public override string ToString()
		{
			return $"[{RoleId}] {Permissions}";
		}

		/// <summary>
		/// Clone (deep copy).
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Populates a serialization info with the data needed to serialize the object.
		/// <seealso cref="System.Runtime.Serialization.ISerializable"/>
		/// </summary>
		/// <param name="info">[out] A <see cref="System.Runtime.Serialization.SerializationInfo"/> object in which to store data.</param>
		/// <param name="context">[out] The <see cref="System.Runtime.Serialization.StreamingContext"/> for the current serialization.</param>
		/// <exception cref="global::System.ArgumentNullException"><i>info</i> is a <c>null</c> reference (Nothing in Visual Basic).</exception>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);

			// Both names must stay in step with the serialization constructor, which reads them
			// back by these keys.
			info.AddValue(nameof(RoleId), RoleId);
			info.AddValue(nameof(Permissions), Permissions);
		}

		#endregion
		#region Public Explicit Interface Properties

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		string BriviNex.EasyOpc.UA.ComTypes._UARolePermissions.DisplayString
		{
			// COM clients get the same text as ToString, the role id in brackets followed by the
			// permissions.
			get { return ToString(); }
		}

		#endregion
		#region Protected Internal Overridden Methods (Xml)

		/// <summary>
		/// Reads the class from an XML reader.
		/// </summary>
		protected override void ReadXmlElement(global::System.Xml.XmlReader reader)
		{
			base.ReadXmlElement(reader);

			// RoleId is assigned through its setter, so the not-null rule still holds. An absent
			// element yields UANodeId.Null and an absent Permissions element yields None.
			RoleId = reader.DeserializeWithDefault(nameof(RoleId), XmlNs, BriviNex.EasyOpc.UA.AddressSpace.UANodeId.Null);
			Permissions = reader.ReadElementContentAsEnumWithDefault<BriviNex.EasyOpc.UA.UAPermissions>(nameof(Permissions), XmlNs,
				BriviNex.EasyOpc.UA.UAPermissions.None);
		}

		/// <summary>
		/// Writes the class to an XML writer.
		/// </summary>
		protected override void WriteXmlElement(global::System.Xml.XmlWriter writer)
		{
			base.WriteXmlElement(writer);

			// Elements are written in the order RoleId, then Permissions, the same order
			// ReadXmlElement reads them. The defaults here must match the ones used when reading.
			writer.SerializeWithDefault(nameof(RoleId), XmlNs, RoleId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId.Null);
			writer.WriteElementStringAsEnumWithDefault(nameof(Permissions), XmlNs, Permissions,
				BriviNex.EasyOpc.UA.UAPermissions.None);
		}

		#endregion
		#region Private Properties

		/// <summary>
		/// XML Namespace for serialization.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		private string XmlNs => BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace<BriviNex.EasyOpc.UA.UARolePermissions>(this);

		#endregion
		#region Private Instance Methods

		/// <summary>
		/// Returns a deep (or "fully independent") copy of this structure. As an alternative, use Clone() as an extension method
		/// from BaseLib library.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		private BriviNex.EasyOpc.UA.UARolePermissions DeepClone()
		{
			return new BriviNex.EasyOpc.UA.UARolePermissions(this);
		}

		// The component model finds ResetRoleId and ShouldSerializeRoleId by name. Renaming either
		// one detaches it from RoleId in designers and serializers.
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		private void ResetRoleId()
		{
			RoleId = BriviNex.EasyOpc.UA.AddressSpace.UANodeId.Null;
		}

		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		private bool ShouldSerializeRoleId()
		{
			// RoleId is left out of designer serialization only while it equals the Null node id,
			// the value set by the default constructor and by ResetRoleId.
			return !RoleId.IsNull;
		}

		// The COM interface declares its own GetType. This returns the runtime type of the
		// instance, the same as object.GetType.
		global::System.Type BriviNex.EasyOpc.UA.ComTypes._UARolePermissions.GetType()
		{
			return base.GetType();
		}

		[JetBrains.Annotations.UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		#region Private Fields

		// Every constructor assigns this field through the Permissions setter, so its zero default
		// is never observed after construction.
		private BriviNex.EasyOpc.UA.UAPermissions _permissions;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNull]
		private BriviNex.EasyOpc.UA.AddressSpace.UANodeId _roleId;

		#endregion
	}
}
