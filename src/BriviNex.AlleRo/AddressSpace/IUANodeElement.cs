using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// <b>IUANodeElement</b> is the .NET interface of UANodeElement.
    /// </summary>
	[ComVisible(false)]
	public interface IUANodeElement
	{
		/// <summary>
		/// Browse name of the node (this string is intended for programmatic use).
		/// </summary>
		[Description(@"Browse name of the node (this string is intended for programmatic use).")]
		[DefaultValue(typeof(UAQualifiedName), "")]
		[NotNull]
		UAQualifiedName BrowseName
		{
			// Annotated non-null and non-throwing, so callers read it without guards.
			// Implementations must return an object here even for an unnamed node, never null.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Specifies the browse path for the OPC-UA node.
		/// </summary>
		[Description(@"Specifies the browse path for the OPC-UA node.")]
		[DefaultValue(typeof(UABrowsePath), "")]
		[NotNull]
		UABrowsePath BrowsePath
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Node Id of this node.
		/// </summary>
		[Description(@"Node Id of this node.")]
		[DefaultValue(typeof(UANodeId), "")]
		[NotNull]
		UANodeId NodeId
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// The node has been reached by following a forward reference.
		/// </summary>
		[Category("Classification")]
		[Description(@"The node has been reached by following a forward reference.")]
		[DefaultValue(false)]
		bool IsForward
		{
			// Tells the direction of the reference named by ReferenceTypeId. False is the default
			// and also covers a node reached by an inverse reference.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// The display name of the node (this string is localized and intended to be human readable).
		/// </summary>
		[Description(@"The display name of the node (this string is localized and intended to be human readable).")]
		[DefaultValue("")]
		[NotNull]
		string DisplayName
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// The class of the node.
		/// </summary>
		[Description(@"The class of the node.")]
		[DefaultValue(UANodeClass.None)]
		UANodeClass NodeClass
		{
			// UANodeClass is a [Flags] enum, so use a bitwise AND rather than equality when a
			// combined value is possible. HasFlag(UANodeClass.None) is true for every value.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Type Id of the reference that was used to reach the node.
		/// </summary>
		[Description(@"Type Id of the reference that was used to reach the node.")]
		[DefaultValue(typeof(UANodeId), "")]
		[NotNull]
		UANodeId ReferenceTypeId
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Type Id of the type of this node.
		/// </summary>
		[Description(@"Type Id of the type of this node.")]
		[DefaultValue(typeof(UANodeId), "")]
		[NotNull]
		UANodeId TypeDefinition
		{
			[ThrowsNothing]
			get;
		}
	}
}
