using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
/// <summary>
/// An abstract base class for data mapping sources between an OPC-UA server node and a .NET component.
/// </summary>
/// <seealso cref="UAClientDataMappingSource"/>
/// 
[ComVisible(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public abstract class UAMappingSource : AbstractMappingSource
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <b>UAMappingSource</b> class.
	/// </summary>
	/// <param name="endpointDescriptor">
	/// The OPC-UA server (endpoint) involved in the operation.
	/// </param>
	/// <overloads>
	/// Initializes a new instance of the <b>UAMappingSource</b> class.
	/// </overloads>
	protected UAMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor)
	{
		// Every mapping source must have an endpoint; the class invariant below depends on it.
		ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
		EndpointDescriptor = endpointDescriptor;
	}

	#endregion


	#region Operators

	/// <summary>
	/// Compares two instances of <b>UAMappingSource</b> for value equality.
	/// </summary>
	/// <param name="left">The first <b>UAMappingSource</b>.</param>
	/// <param name="right">The second <b>UAMappingSource</b>.</param>
	/// <returns>
	/// <c>true</c> if <i>left</i> and <i>right</i> are equal; otherwise, <c>false</c>.
	/// </returns>
	public static bool operator ==([CanBeNull] UAMappingSource left, [CanBeNull] UAMappingSource right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// Compares two instances of <b>UAMappingSource</b> for value inequality.
	/// </summary>
	/// <param name="left">The first <b>UAMappingSource</b>.</param>
	/// <param name="right">The second <b>UAMappingSource</b>.</param>
	/// <returns>
	/// <c>true</c> if <i>left</i> and <i>right</i> are unequal; otherwise, <c>false</c>.
	/// </returns>
	public static bool operator !=([CanBeNull] UAMappingSource left, [CanBeNull] UAMappingSource right)
	{
		return !Equals(left, right);
	}

	#endregion


	#region Data Properties

	/// <summary>
	/// The OPC-UA server (endpoint) involved in the operation.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	[Description("The OPC-UA server (endpoint) involved in the operation.")]
	public UAEndpointDescriptor EndpointDescriptor { get; private set; }

	#endregion


	#region Public methods

	public override bool Equals([CanBeNull] object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// The runtime types must match exactly, so two instances of different subclasses are never
		// equal even if their fields match.
		if (obj.GetType() != this.GetType())
			return false;
		return Equals((UAMappingSource) obj);
	}

	/// <summary>
	/// Only the endpoint is hashed, so sources on the same endpoint land in the same bucket until
	/// Equals tells them apart.
	/// </summary>
	public override int GetHashCode()
	{
		return EndpointDescriptor.GetHashCode();
	}

	#endregion


	#region Protected Properties

	[NotNull] protected IEnumerable<UAMapping> Mappings
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<UAMapping>>();
			return null;
		}
	}

	#endregion


	#region Protected Methods

	/// <summary>
	/// Protected overload for callers that have already checked the type; it requires a non-null
	/// argument.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected bool Equals([NotNull] UAMappingSource other)
	{
		ContractUtils.RequiresNotNull(other, "other");
		return false;
	}

	#endregion


	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(EndpointDescriptor != null);
	}
}
}
