namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.ComContracts;

	#endregion

	// ReSharper disable InconsistentNaming

	[ComVisible(true), CLSCompliant(false)]
	[ContractClassFor(typeof(_UAAttributeArguments))]
	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
	[SuppressMessage("Microsoft.Design", "CA1811:AvoidUncalledPrivateCode")]
	// ReSharper disable once InconsistentNaming
	abstract class _UAAttributeArgumentsContract : _UAAttributeArguments
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		Type _UAAttributeArguments.GetType()
		{
			// Compiler-only placeholder; Code Contracts does not execute this body.
			return default(Type);
		}

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		string _UAAttributeArguments.DisplayString
		{
			// DisplayString may be null, so nothing is ensured here.
			get { return default(string); }
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		object _UAAttributeArguments.Clone()
		{
			// Clone has no postcondition in this class.
			return default(object);
		}

		#endregion

		#region _OperationArguments methods

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		object _UAAttributeArguments.State
		{
			// State takes any object or null.
			get { return default(object); }
			set { }
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		void _UAAttributeArguments.SetState(object state)
		{
		}

		#endregion

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).
		/// </summary>
		UAEndpointDescriptor _UAAttributeArguments.EndpointDescriptor
		{
			get { return default(UAEndpointDescriptor); }
			// Null is rejected through the rewritten precondition; the getter makes no promise.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// A descriptor of a node in a server's address space.
		/// </summary>
		UANodeDescriptor _UAAttributeArguments.NodeDescriptor
		{
			get { return default(UANodeDescriptor); }
			// A null node descriptor throws ArgumentNullException.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Attribute Id. Identifies an attribute of a node.
		/// </summary>
		UAAttributeId _UAAttributeArguments.AttributeId
		{
			get { return default(UAAttributeId); }
			// AttributeId is a value type and is not validated here.
			set { }
		}

		/// <summary>
		/// List of index ranges for individual array dimensions.
		/// </summary>
		UAIndexRangeList _UAAttributeArguments.IndexRangeList
		{
			get { return default(UAIndexRangeList); }
			// An empty list is valid; only null is refused.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}
	}
}
