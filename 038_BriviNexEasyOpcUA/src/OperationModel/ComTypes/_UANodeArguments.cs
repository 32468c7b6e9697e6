using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	/// <summary>
	/// Holds all arguments needed to specify a node in an OPC-UA server.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UANodeArgumentsContract))]
	[Description("Holds all arguments needed to specify a node in an OPC-UA server.")]
	[Guid("967B94A7-9081-4F7F-A66F-66C4C52BB55F")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Definition)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
	public interface _UANodeArguments
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		System.Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member, so scripts that use the object as a value
			// get this string.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// This is an opaque value that travels with the operation.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// The setter accepts null. SetState provides the same assignment for clients that
			// cannot assign properties.
			set;
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UANodeArguments.EndpointDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UAEndpointDescriptor EndpointDescriptor
		{
			// This is the base interface for the other argument types. Each of them repeats these
			// members so that COM clients see them directly.
			[Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}

		/// <summary>
		/// A descriptor of a node in a server's address space.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UANodeArguments.NodeDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UANodeDescriptor NodeDescriptor
		{
			// The Description on the getter is the text that COM clients see for this property.
			[Description("A descriptor of a node in a server's address space.")]
			get;
			// Assigning null throws ArgumentNullException. The endpoint and the node together
			// identify the target.
			set;
		}
	}
}
