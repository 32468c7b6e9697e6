using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc.Navigation;
using BriviNex.EasyOpc.UniversalAddressing;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.ComTypes
{
	/// <summary>
	/// Contains information necessary to identify a node in OPC address space.
	/// </summary>
	/// <remarks>
	/// <para>Depending on underlying OPC specification (DA or XMLDA), OPC nodes are identified per two different concepts:
	/// <list type="bullet">
	/// <item>
	/// <term>OPC Data Access</term>
	/// <description>
	/// The OPC node is identified by its node ID or by path of browse names from a root node to the node.
	/// </description>
	/// </item>
	/// <item>
	/// <term>OPC Data Access XML</term>
	/// <description>
	/// The OPC node is identified by its node path.
	/// </description>
	/// </item>
	/// </list>
	/// </para>
	/// </remarks>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains information necessary to identify a node in OPC address space.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(_NodeDescriptorContract))]
	[Guid("275C63F2-402F-4723-B232-5845517DD66A")]
	[InterfaceKind(ComInterfaceKind.ClassInterface)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface _NodeDescriptor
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
		/// The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.
		/// </summary>
		[NotNull]
		string ArgumentString
		{
			// The result is a semicolon-separated list of key=value pairs and is declared never to
			// be null. For example, a node with NodeId "Tag1" would produce a pair that names the
			// node ID.
			[Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
			get;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Specifies the browse path for the OPC node.
		/// </summary>
		[CanBeNull]
		BrowsePath BrowsePath
		{
			// In OPC Data Access, a browse path from a root node is an alternative to the node ID
			// for identifying a node. Either of the two is enough.
			[Description("Specifies the browse path for the OPC node.")]
			get;
			// Setting a browse path makes IsNull false even when NodeId is null.
			set;
		}

		/// <summary>
		/// Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.
		/// </summary>
		bool IsNull
		{
			// This is true only when neither a node ID nor a browse path is given. Such a
			// descriptor identifies no node at all.
			[Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
			get;
		}

		/// <summary>
		/// Determines whether this object describes a root of the address space.
		/// </summary>
		bool IsRoot
		{
			// The root is identified by an empty-string identifier, not by a null one.
			[Description("Determines whether this object describes a root of the address space.")]
			get;
		}

		/// <summary>
		/// Contains node identifier (empty string for the root, null reference if unknown).
		/// </summary>
		[CanBeNull]
		string NodeId
		{
			// The empty string means the root and null means unknown. Code that tests this value
			// must keep the two cases apart.
			[Description("Contains node identifier (empty string for the root, null reference if unknown).")]
			get;
		}

		/// <summary>
		/// Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.
		/// </summary>
		[CanBeNull]
		string NodePath
		{
			// A node path is used only with OPC XML Data Access, where it takes the place of the
			// node ID. It follows the same convention: an empty string is the root and null is
			// unknown.
			[Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
			get;
			// Classic DA identification through NodeId or BrowsePath is unaffected by this value.
			set;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the node descriptor matches another node descriptor.
		/// </summary>
		[Description("Determines whether the node descriptor matches another node descriptor.")]
		bool Match([NotNull] object other);

		#endregion
	}
}
