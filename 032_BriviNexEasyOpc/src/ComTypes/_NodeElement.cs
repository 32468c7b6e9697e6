using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Navigation;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.Navigation;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.ComTypes
{
	/// <summary>
	/// Contains information gathered about an OPC node.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains information gathered about an OPC node.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
	[ContractClass(typeof(NodeElementContract))]
	[Guid("82A76A06-81CF-4482-AD47-E091B950FAFF")]
	[InterfaceKind(ComInterfaceKind.ClassInterface)]
	[MembersFrom(typeof(_Info))]
	public interface _NodeElement
	{
		#region 'Class-wide' members

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new
		Type GetType();

		#endregion

		#region Public methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member for late-bound COM clients.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		#endregion

		#region Public properties

		/// <summary>
		/// Specifies the browse path for the OPC node.
		/// </summary>
		[CanBeNull]
		BrowsePath BrowsePath { [Description("Specifies the browse path for the OPC node.")] get; set; }

		/// <summary>
		/// The element has children and can be used for a subsequent browse.
		/// </summary>
		bool HasChildren { [Description("The element has children and can be used for a subsequent browse.")] get; set; }

		/// <summary>
		/// Determines whether this element describes a root of the address space.
		/// </summary>
		bool IsRoot
		{
			// This reports whether the element is the root of the server's address space, as
			// opposed to one of its nodes.
			[Description("Determines whether this element describes a root of the address space.")]
			get;
		}

		/// <summary>
		/// Short user friendly portion of the namespace pointing to the element.
		/// </summary>
		[NotNull]
		string Name
		{
			// The getter is declared never to return null, even though the setter accepts null. A
			// null assignment is therefore stored in a non-null form.
			[Description("Short user friendly portion of the namespace pointing to the element.")]
			get;
			// Null is accepted here for the benefit of COM callers.
			[param: CanBeNull]
			set;
		}
		#endregion
	}
}
