using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
/// <summary>
/// Presents a one-way data mapping of an OPC-UA node to a .NET property or event.
/// Enables data input only (from the OPC-UA server to the .NET component).
/// </summary>
/// 
/// <remarks>
/// <para>
/// A map source together with one or more destinations is the basic construct for what is known as the 
/// LiveMapping™ technology.
/// </para>
/// 
/// <para>
/// You use a <see cref="UAClientDataMapping"/> together with a <see cref="UAClientDataMappingSource"/> to specify an OPC-UA server node
/// to which the server node is to be bound, in order to display OPC-UA events in .NET applications.
/// The <see cref="UAClientDataMappingSource"/> specifies the data source and general options.
/// All you need to specify in the <see cref="UAClientDataMapping"/> is what type of component to attach to this map source.
/// </para>
/// 
/// <para>
/// A typical usage scenario is to include one or more <see cref="UAClientDataMapping"/> objects
/// in a <see cref="UAClientMapper"/> object,
/// so that the downloaded information corresponding to a single source node can be downloaded
/// into an arbitrary amount of mapped .NET members.
/// </para>
/// </remarks>
/// 
[ComVisible(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class UAClientDataMapping : UAMapping
{
	/// <summary>
	/// Value kind is the one the constructors use when no kind is given.
	/// </summary>
	public const UADataMappingKind DefaultKind = UADataMappingKind.Value;

	/// <summary>
	/// All is the set of operations the constructors use when none is given.
	/// </summary>
	public const UADataMappingOperations DefaultOperations = UADataMappingOperations.All;


	#region Construction

	/// <summary>
	/// A constructor with a default <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingKind">data mapping kind</see>
	/// and <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingOperations">data mapping operations(s)</see> provided.
	/// </summary>
	/// 
	/// <param name="attributeType">
	/// The type of OPC data.
	/// </param>
	/// <param name="kind">
	/// Specifies how the OPC-UA data will be mapped.
	/// </param>
	/// <param name="operations">
	/// The mapping operations in which this mapping will participate.
	/// </param>
	/// 
	public UAClientDataMapping([NotNull] Type attributeType,
		UADataMappingKind kind, UADataMappingOperations operations)
		: this(null, attributeType, kind, operations)
	{
		ContractUtils.RequiresNotNull(attributeType, "attributeType");
	}

	/// <summary>
	/// A constructor with a <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingKind">data mapping kind</see>
	/// provided, and a default <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingOperations">data mapping operations(s)</see>.
	/// </summary>
	/// 
	/// <param name="attributeType">
	/// The type of OPC data.
	/// </param>
	/// <param name="kind">
	/// Specifies how the OPC-UA data will be mapped.
	/// </param>
	/// 
	public UAClientDataMapping([NotNull] Type attributeType,
		UADataMappingKind kind)
		: this(null, attributeType, kind, UADataMappingOperations.All)
	{
		ContractUtils.RequiresNotNull(attributeType, "attributeType");
	}

	/// <summary>
	/// A constructor with a default
	/// <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingKind">data mapping kind</see>
	/// and a <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingOperations">data mapping operations(s)</see> provided.
	/// </summary>
	/// 
	/// <param name="attributeType">
	/// The type of OPC data.
	/// </param>
	/// 
	/// 
	/// <overloads>
	/// Initializes a new instance of the <b>UAClientDataMapping</b> class.
	/// </overloads>
	/// <seealso cref="BriviNex.EasyOpc.UA.LiveMapping.UAClientDataMapping.UAClientDataMapping(Type)">UAClientDataMapping</seealso>

	public UAClientDataMapping([NotNull] Type attributeType)
		: this(null, attributeType, UADataMappingKind.Value, UADataMappingOperations.All)
	{
		// Both this overload and the one before it forward to the full constructor with a null
		// parent.
		ContractUtils.RequiresNotNull(attributeType, "attributeType");
	}


	/// <summary>
	/// A constructor with a owning parent and a <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingKind">data mapping kind</see>
	/// and a <see cref="BriviNex.EasyOpc.UA.LiveMapping.UADataMappingOperations">data mapping operations(s)</see> provided.
	/// </summary>
	/// 
	/// <param name="parent">The owning parent</param>
	/// 
	/// <param name="attributeType">
	/// The type of OPC data.
	/// </param>
	/// <param name="kind">
	/// Specifies how the OPC-UA data will be mapped.
	/// </param>
	/// <param name="operations">
	/// The mapping operations in which this mapping will participate.
	/// </param>
	/// 
	public UAClientDataMapping([CanBeNull] BriviNex.BaseLib.LiveMapping.AbstractMapping parent,
		[NotNull] Type attributeType, UADataMappingKind kind, UADataMappingOperations operations)
		: base(parent)
	{
		// The parent may be null, meaning the mapping has no owning parent.
		ContractUtils.RequiresNotNull(attributeType, "attributeType");
		AttributeType = attributeType;
		Kind = kind;
		Operations = operations;
	}

	#endregion


	#region Non-Data Properties

	/// <summary>
	/// The type of OPC data (attribute).
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
	[Description("The type of OPC data (attribute).")]
	public Type AttributeType { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; private set; }

	/// <summary>
	/// Specifies how the OPC-UA data will be mapped. See <see cref="UADataMappingKind"/>.
	/// </summary>
	[DefaultValue(UADataMappingKind.Value)]
	[Description("Specifies how the OPC Unified Architecture (OPC-UA) data will be mapped.")]
	public UADataMappingKind Kind { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; private set; }

	/// <summary>
	/// The mapping operations in which this mapping will participate.
	/// </summary>
	[DefaultValue(UADataMappingOperations.All)]
	[Description("The mapping operations in which this mapping will participate.")]
	public UADataMappingOperations Operations { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; private set; }

	/// <summary>
	/// Determines whether this mapping is currently subscribed.
	/// </summary>
	[DefaultValue(false)]
	[Description("Determines whether this mapping is currently subscribed.")]
	public bool Subscribed
	{
		[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
		get { return _subscribed; }
		// The field is updated before the check so that the stored value always equals the last
		// one set; only an actual change alters the count.
		internal set
		{
			// Save original value.
			bool oldValue = _subscribed;
			// Set new value, and return if it's not different.
			_subscribed = value;
			if (oldValue == value)
				return;
			// Note the subscribed count in mapping source. (Can be null if mapping is detached.)
			if (MappingSource != null)
			{
				// Counting only on a real change keeps SubscribedCount equal to the number of
				// attached mappings that are subscribed; setting the same value twice does not
				// count twice.
				if (value)
					MappingSource.SubscribedCount++;
				else
					MappingSource.SubscribedCount--;
			}
		}
	}

	[NotNull]
	internal Type GetAttributeDataType()
	{
		ContractUtils.EnsuresNotNullResult<Type>();
		return null;
	}

	#endregion


	[CanBeNull]
	public UAClientDataMappingSource MappingSource
	{
		#region "Getters & setters"

		// The cast assumes the base class only ever holds a UAClientDataMappingSource; any other
		// source type would throw InvalidCastException.
		[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
		get { return ((UAClientDataMappingSource) base.MappingSource); }

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal set
		{
			// Return if nothing changes.
			if ((UAMappingSource) value == base.MappingSource)
				return;
            // Changing source while subscribed would leave the old source's SubscribedCount
            // without its matching decrement, so the change is refused.
            if (this.Subscribed)
                throw new InvalidOperationException(Resource1.UADataMapping_MappingSource_CurrentlySubscribed);
            base.MappingSource = value;
		}

		#endregion
	}


	#region Instance Methods

	#region "Notification"

	#region "Element (Structure, Array)"

	#region "Structure"

	#endregion

	#region "Array"

	#endregion

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _subscribed;

	/// <summary>
	/// The base call runs first and enforces the non-null context before this mapping is
	/// registered.
	/// </summary>
	internal override void Read([NotNull] UAClientOperationContext operationContext)
	{
		base.Read(operationContext);
		if (MapOperation(UADataMappingOperations.Read))
			operationContext.RegisterReadData(this);
	}

	/// <summary>
	/// Sets result of update client operation from the notification.
	/// </summary>
	internal void SetResult([NotNull] UAAttributeDataResult attributeDataResult)
	{
		ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
		// A result can only be applied when a linking target is set; otherwise it fails with a
		// state error.
		ContractUtils.RequiresNotNullState(LinkingTarget, Resource1.UADataMapping_SetResult_UAAttributeDataResult_LinkingTarget_Null);
	}

	/// <summary>
	/// Sets result of update client operation from the result.
	/// </summary>
	internal void SetResult([NotNull] OperationResult operationResult)
	{
		ContractUtils.RequiresNotNull(operationResult, "operationResult");
		ContractUtils.RequiresNotNullState(LinkingTarget, Resource1.UADataMapping_SetResult_OperationResult_LinkingTarget_Null);
	}

	#endregion


	#region "Operations"

	internal override void Subscribe([NotNull] UAClientOperationContext operationContext, bool active)
	{
		base.Subscribe(operationContext, active);
		if (MapOperation(UADataMappingOperations.Subscribe))
		{
			// Registration is decided by the current Subscribed state, so a repeated subscribe or
			// unsubscribe registers nothing.
			if (active)
			{
				// Subscribe, only if not there yet.
				if (!Subscribed)
					operationContext.RegisterSubscribeData(this);
			}
			else // not active
			{
				// Unsubscribe, only if currently subscribed.
				if (Subscribed)
					operationContext.RegisterUnsubscribeData(this);
			}
		}
	}

	internal override void Write([NotNull] UAClientOperationContext operationContext)
	{
		base.Write(operationContext);
		if (MapOperation(UADataMappingOperations.Write))
			operationContext.RegisterWriteData(this);
	}

	#endregion


	#endregion


	private bool MapOperation(UADataMappingOperations operationToTest)
	{
		// Operations is a flag set; a non-zero intersection means this mapping takes part in the
		// tested operation.
		return (Operations & operationToTest) != 0;
	}

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(AttributeType != null);
	}
}
}
