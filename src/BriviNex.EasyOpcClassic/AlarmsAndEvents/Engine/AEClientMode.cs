using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
#region Used namespaces

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#endregion

/// <summary>
/// The easy way of using OPC Alarms&amp;Events servers.
/// </summary>
/// <remarks>
/// <para>
/// The <b>AEClientMode</b> structure specifies how various operations are performed on the server, the most important
/// one being the subscription (being a Live Subscription or a Poll). It is passed as a parameter to operations
/// such as a "subscribe". It allows you to easily create a structure with a specific value,
/// or provides a default value if no <see cref="AEClientMode"/> structure is available.
/// </para>
/// </remarks>

#region Attributes

[Serializable]

[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_AEClientMode))]
[ComVisible(true)]
[Description("Specifies how various operations are performed on OPC Alarms&Events servers.")]
[Designable]

[Guid("4F957EAA-DDE4-470F-9E1C-F2640E5A387A")]

[Instances(typeof(AEClientMode))]
[MembersFrom(typeof(_Parameters))]

[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TestOption("UnequalTest", false)]
[TypeConverter(typeof(ExpandableObjectConverter))]


#endregion
public class AEClientMode : Parameters, _AEClientMode, ICloneable
{
#region Constructors and Destructor

	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public AEClientMode()
	{
	}

	/// <summary>
	/// Copies the base settings of mode; mode must not be null.
	/// </summary>
	[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public AEClientMode([NotNull] AEClientMode mode) : base(mode)
	{
		{
			ContractUtils.RequiresNotNull(mode, "mode");
		}
	}

	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected AEClientMode([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
	{
		{
			ContractUtils.RequiresNotNull(info, "info");
		}
	}
#endregion

	/// <summary>
	/// Gets the default value of the structure, as obtained via implicit conversion from <b>null</b>. The result of a non-graphical
	/// access to a <see cref="AEClientMode">AEClientMode</see> property that is of type
	/// <b>AEClientMode</b> is always the same as this default value.
	/// </summary>
	/// <value>
	/// The default value.
	/// </value>
	[NotNull]
	public static AEClientMode Default
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<AEClientMode>();
			return new AEClientMode();
		}
	}

	/// <summary>
	/// Checks reference identity first, so two nulls are equal and the same instance is equal to
	/// itself. If only one side is null, the result is false before Equals is reached.
	/// </summary>
	public static bool operator ==([CanBeNull] AEClientMode clientMode1, [CanBeNull] AEClientMode clientMode2)
	{
		if (ReferenceEquals(clientMode1, clientMode2))
			return true;
		if (clientMode1 is null || clientMode2 is null)
			return false;
		return clientMode1.Equals(clientMode2);
	}

	/// <summary>
	/// Defined as the exact negation of ==, so the two operators never disagree.
	/// </summary>
	public static bool operator !=([CanBeNull] AEClientMode clientMode1, [CanBeNull] AEClientMode clientMode2)
	{
		return !(clientMode1 == clientMode2);
	}

	/// <summary>
	/// Touches no instance state, and target must not be null.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void CopyTo([NotNull] AEClientMode target)
	{
		{
			ContractUtils.RequiresNotNull(target, "target");
		}
	}

	/// <summary>
	/// Requires an exact runtime type match, so a derived instance never equals an instance of this
	/// type.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null || this.GetType() != obj.GetType())
			return false;
		return this.Equals((AEClientMode) obj);
	}

	/// <summary>
	/// There are no fields to combine, so every instance hashes to 0. That still keeps equal
	/// instances on equal hashes.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			return 0;
		}
	}

	object ICloneable.Clone()
	{
		return Clone();
	}

	/// <summary>
	/// The backing field is not serialized, so subscribers are not carried through serialization.
	/// </summary>
	[Description("Occurs when a property value changes.")]
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// info must not be null; the base writes the state.
	/// </summary>
	[SecurityCritical]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		NoContract.RequiresNotNull(info, "info");
		base.GetObjectData(info, context);
	}

#region Protected Methods

	/// <summary>
	/// The handler is copied to a local before the null test, so a concurrent unsubscribe cannot
	/// cause a call through null.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
	protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
	{
		var handler = PropertyChanged;
		if (handler != null)
			handler(this, new PropertyChangedEventArgs(propertyName));
	}

#endregion

#region Private Methods

	[NotNull]
	private AEClientMode Clone()
	{
		ContractUtils.EnsuresNotNullResult<AEClientMode>();
		return new AEClientMode(this);
	}

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

#endregion

#region Implementation of interface _AEClientMode

	/// <summary>
	/// Gets the parameters' display string, which is suitable for displaying the parameters in a user interface.
	/// </summary>
	/// <value>
	/// The display string.
	/// </value>
	string _AEClientMode.DisplayString
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ToString();
		}
	}

	string _AEClientMode.StandardName
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ((_Parameters)this).StandardName;
		}
		set
		{
			((_Parameters)this).StandardName = value;
		}
	}

	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	protected bool Equals([NotNull] AEClientMode clientMode)
	{
		{
			ContractUtils.RequiresNotNull(clientMode, "clientMode");
		}
		return true; // no state of its own
	}

	/// <summary>
	/// Exposes the runtime type to COM clients through this interface. base.GetType is
	/// Object.GetType, so this does not recurse.
	/// </summary>
	Type _AEClientMode.GetType()
	{
		return base.GetType();
	}

#endregion
}
}
