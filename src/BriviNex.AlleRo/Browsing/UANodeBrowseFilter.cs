// The filter of OPC UA node browsing that UANodeBrowseable reads.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Browsing;

/// <summary>
/// Filter for OPC-UA node browsing.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("Filter for OPC-UA node browsing.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UANodeBrowseFilter : Parameters
{
	/// <summary>The default value of <see cref="IncludeProperties"/>.</summary>
	public const bool DefaultIncludeProperties = true;

	public UANodeBrowseFilter()
	{
	}

	private UANodeBrowseFilter([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		IncludeProperties = info.GetBoolean("IncludeProperties");
	}

	/// <summary>
	/// Determines whether Property nodes will be included in browse results.
	/// </summary>
	[DefaultValue(DefaultIncludeProperties)]
	[Description("Determines whether Property nodes will be included in browse results.")]
	[DisplayName("Include Properties")]
	[PropertyBehavior(true)]
	public bool IncludeProperties { get; set; } = DefaultIncludeProperties;

	public override object Clone() => new UANodeBrowseFilter { IncludeProperties = IncludeProperties };

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue("IncludeProperties", IncludeProperties);
	}

	public override bool Equals([CanBeNull] object obj) =>
		obj is UANodeBrowseFilter other && obj.GetType() == GetType() && base.Equals(other) && IncludeProperties == other.IncludeProperties;

	public override int GetHashCode() => base.GetHashCode() ^ IncludeProperties.GetHashCode();

	public static bool operator ==([CanBeNull] UANodeBrowseFilter left, [CanBeNull] UANodeBrowseFilter right) => Equals(left, right);

	public static bool operator !=([CanBeNull] UANodeBrowseFilter left, [CanBeNull] UANodeBrowseFilter right) => !Equals(left, right);
}
