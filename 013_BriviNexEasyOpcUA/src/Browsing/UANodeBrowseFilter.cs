using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Browsing
{
	/// <summary>
	/// Filter for OPC-UA node browsing.
	/// </summary>
	/// <remarks>
	/// Written from the 5.50 copy inside 038's ComTypes/Opc.Ua.Set.cs (whose bodies were placeholders) and its callers
	/// (UANodeBrowseable, UABrowseMode, UANodeNodePresentation).
	/// </remarks>
	[Serializable]
	[ComVisible(true)]
	[Designable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._UANodeBrowseFilter))]
	[Description("Filter for OPC-UA node browsing.")]
	[Guid("11E22E80-E639-4330-996D-8A80CB6F5A0F")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class UANodeBrowseFilter : Parameters, ComTypes._UANodeBrowseFilter
	{
		/// <summary>
		/// The default value of <see cref="IncludeProperties"/>.
		/// </summary>
		public const bool DefaultIncludeProperties = true;

		/// <summary>
		/// Initializes a new instance; property nodes are included.
		/// </summary>
		public UANodeBrowseFilter()
		{
			IncludeProperties = DefaultIncludeProperties;
		}

		private UANodeBrowseFilter([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			IncludeProperties = info.GetBoolean("IncludeProperties");
		}

		/// <summary>
		/// Determines whether Property nodes will be included in browse results.
		/// </summary>
		[DefaultValue(DefaultIncludeProperties)]
		[Description("Determines whether Property nodes will be included in browse results.")]
		[DisplayName("Include Properties")]
		public bool IncludeProperties { get; set; }

		/// <summary>
		/// Gets a filter with the default settings.
		/// </summary>
		[NotNull]
		public static UANodeBrowseFilter Default => new UANodeBrowseFilter();

		public static bool operator ==([CanBeNull] UANodeBrowseFilter left, [CanBeNull] UANodeBrowseFilter right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] UANodeBrowseFilter left, [CanBeNull] UANodeBrowseFilter right)
		{
			return !Equals(left, right);
		}

		public override object Clone()
		{
			return new UANodeBrowseFilter { StandardName = StandardName, IncludeProperties = IncludeProperties };
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			var other = (UANodeBrowseFilter)obj;
			return base.Equals(other) && IncludeProperties == other.IncludeProperties;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ IncludeProperties.GetHashCode();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
			info.AddValue("IncludeProperties", IncludeProperties);
		}

		string ComTypes._UANodeBrowseFilter.DisplayString => ToString();

		Type ComTypes._UANodeBrowseFilter.GetType() => GetType();
	}
}
