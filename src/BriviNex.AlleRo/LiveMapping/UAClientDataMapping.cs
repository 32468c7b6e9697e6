/*
 * Connects one OPC-UA attribute to a target value in a live-mapping tree. During read, subscribe
 * and write passes, each mapping registers itself with the operation context, but only when its
 * Operations flags include that operation. Results come back through SetResult, where Kind decides
 * which part of the result is written to the target and under which declared type. Turning
 * Subscribed on or off adjusts the parent mapping source's SubscribedCount. The MappingSource
 * setter refuses to move a subscribed mapping, which keeps that count balanced between sources.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
	/// <summary>
	/// A data mapping based on OPC Unified Architecture (OPC-UA) specification.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.ComponentModel.Description(
		"A data mapping based on OPC Unified Architecture (OPC-UA) specification.")]
	[System.ComponentModel.DisplayName("OPC-UA Client Data Mapping")]
	[BriviNex.BaseLib.Testing.Tester(
		"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class UAClientDataMapping : UAMapping
	{
		/// <summary>
		/// Used by the shorter constructors and reported through the DefaultValue attributes on
		/// Kind and Operations.
		/// </summary>
		public const UADataMappingKind DefaultKind = UADataMappingKind.Value;
		public const UADataMappingOperations DefaultOperations = UADataMappingOperations.All;

		/// <summary>
		/// Fixed at construction. Decides which generic attribute data and result types are built
		/// by reflection when results arrive.
		/// </summary>
		private readonly Type _attributeType;

		private UADataMappingKind _Kind;
		private UADataMappingOperations _Operations;

		/// <summary>
		/// Meant to change only through the Subscribed setter, so that the mapping source's
		/// SubscribedCount stays in step with it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _subscribed;


		/// <summary>
		/// Checks attributeType before storing it. Kind and Operations are stored as given and are
		/// not checked against the enum values.
		/// </summary>
		public UAClientDataMapping([CanBeNull] BriviNex.BaseLib.LiveMapping.AbstractMapping parent,
			[NotNull] Type attributeType, UADataMappingKind kind, UADataMappingOperations operations)
			: base(parent)
		{
			// Make sure...
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(attributeType, nameof(attributeType));

			// Initializations
			Kind = kind;
			Operations = operations;
			_attributeType = attributeType;
		}


		/// <summary>
		/// Passing null as parent makes the mapping start without a parent mapping.
		/// </summary>
		public UAClientDataMapping([NotNull] Type attributeType, UADataMappingKind kind, UADataMappingOperations operations)
			: this(null, BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(attributeType, nameof(attributeType)), kind, operations)
		{
		}


		/// <summary>
		/// Operations falls back to DefaultOperations, so the mapping takes part in every
		/// operation.
		/// </summary>
		public UAClientDataMapping([NotNull] Type attributeType, UADataMappingKind kind)
			: this(null, BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(attributeType, nameof(attributeType)), kind, DefaultOperations)
		{
		}


		public UAClientDataMapping([NotNull] Type attributeType)
			: this(null, BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(attributeType, nameof(attributeType)), DefaultKind, DefaultOperations)
		{
		}


		/// <summary>
		/// Parent mapping source.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public new UAClientDataMappingSource MappingSource
		{
			// Casts through object, so a base source of another type fails here with an invalid
			// cast rather than giving null.
			[Pure]
			get { return (UAClientDataMappingSource) (object) base.MappingSource; }
			// Reassigning the same source is a no-op even while subscribed. A real change while
			// subscribed throws, because the old source counted this mapping and a later
			// unsubscribe would decrement the new source instead.
			internal set
			{
				// Anything to do?
				if (value == base.MappingSource)
					return;

				// Check that not subscribed (could result in negative SubscribedCount otherwise)
				if (Subscribed)
				{
					throw BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
						new InvalidOperationException(Resource1.UADataMapping_MappingSource_CurrentlySubscribed),
						"BriviNex.{726FEF7C}");
				}

				base.MappingSource = value;
			}
		}


		// Configuration

		[System.ComponentModel.Description("The type of OPC data (attribute).")]
		[System.ComponentModel.DisplayName("Attribute Type")]
		[NotNull]
		public Type AttributeType
		{
			[Pure]
			get { return _attributeType;}
		}


		[System.ComponentModel.DefaultValue(DefaultKind)]
		[System.ComponentModel.Description(
			"Specifies how the OPC Unified Architecture (OPC-UA) data will be mapped.")]
		[System.ComponentModel.DisplayName("Kind")]
		public UADataMappingKind Kind
		{
			[Pure]
			get { return _Kind;}
			private set { _Kind = value; }
		}


		[System.ComponentModel.DefaultValue(DefaultOperations)]
		[System.ComponentModel.Description("The mapping operations in which this mapping will participate.")]
		[System.ComponentModel.DisplayName("Operations")]
		public UADataMappingOperations Operations
		{
			[Pure]
			get { return _Operations; }
			private set { _Operations = value; }
		}


		// Runtime member

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description(
			"Determines whether this mapping is currently subscribed.")]
		[System.ComponentModel.DisplayName("Subscribed")]
		public bool Subscribed
		{
			[Pure]
			get { return _subscribed; }
			internal set
			{
				// The flag is stored before the comparison, so the count moves only on real
				// transitions. Setting true twice raises SubscribedCount once, say from 0 to 1,
				// and setting false then returns it to 0.
				bool oldValue = _subscribed;
				_subscribed = value;

				// Have we really changed?
				if (oldValue == value)
					return;

				// Without a mapping source the flag still changes, but no count is kept anywhere.
				var mappingSourceSubscribedCount = MappingSource;
				if (mappingSourceSubscribedCount != null)
				{
					if (value)
						mappingSourceSubscribedCount.SubscribedCount++;
					else
						mappingSourceSubscribedCount.SubscribedCount--;
				}
			}
		}


		[NotNull]
		internal Type GetAttributeDataType()
		{
			// An object attribute type selects the non-generic UAAttributeData. Otherwise the
			// closed generic is used, for example int gives UAAttributeData<int>.
			if (AttributeType == typeof(object))
				return typeof(UAAttributeData);
			else
				return typeof(UAAttributeData<>).MakeGenericType(AttributeType);
		}


		// === operations ===

		/// <summary>
		/// Overridden. Handles the operation through the context.
		/// </summary>
		/// <param name="operationContext">Operation context.</param>
		internal override void Read([NotNull] UAClientOperationContext operationContext)
		{
			// Allow the base to do pre-processing
			base.Read(operationContext);

			// Only registers the mapping. The actual read and the later SetResult call are driven
			// by the operation context.
			if (this.MapOperation(UADataMappingOperations.Read))
			{
				operationContext.RegisterReadData(this);
			}
		}


		// --- Universal ---

		/// <summary>
		/// Sets the result of a single attribute data operation into the target value.
		/// </summary>
		/// <param name="attributeDataResult">Attribute data operation result.</param>
		internal void SetResult([NotNull] UAAttributeDataResult attributeDataResult)
		{
			// Each kind shown below, except StatusInfo and Result, leaves the target untouched
			// when the result carries an exception, so the previous target value stays in place.
			switch (Kind)
			{
				// --- Specialized with the attribute data ---

				case UADataMappingKind.Result:
					// Designed for "UAAttributeDataResult<Value>" or for "UAAttributeDataResult"
					{
						// Wraps the untyped result in the typed result class, for example a string
						// attribute gives UAAttributeDataResult<string>. The constructor is found
						// by reflection, including non-public ones, taking a single
						// UAAttributeDataResult.
						var attributeDataResultType = (AttributeType == typeof(object))
							? typeof(UAAttributeDataResult)
							: typeof(UAAttributeDataResult<>).MakeGenericType(AttributeType);
						object result = attributeDataResultType.GetConstructor(
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
							new[] {typeof (UAAttributeDataResult)}, null).Invoke(
								new object[] {attributeDataResult});

						this.SetTargetValue(attributeDataResultType, result);
					}
					break;

				// Written whether or not the operation failed, so the target also sees error
				// status.
				case UADataMappingKind.StatusInfo:
					// Designed for "Value"
					this.SetTargetValue(typeof(BriviNex.BaseLib.Data.StatusInfo), attributeDataResult.StatusInfo);
					break;

				case UADataMappingKind.AttributeData:
					// Builds the type from GetAttributeDataType and invokes its constructor taking
					// UAAttributeData, passing the received attribute data.
					if (attributeDataResult.Exception == null)
					{
						var attributeDataType = GetAttributeDataType();
						object result = attributeDataType
							.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
								new[] {typeof (UAAttributeData)}, null)
							.Invoke(new object[] {attributeDataResult.AttributeData});
						this.SetTargetValue(attributeDataType, result);
					}
					break;

				case UADataMappingKind.Value:
					// Designed for "Value"
					if (attributeDataResult.Exception == null)
						this.SetTargetValue(AttributeType, attributeDataResult.AttributeData.Value);
					break;

				case UADataMappingKind.ServerTimestamp:
					// Designed for "Value"
					if (attributeDataResult.Exception == null)
						this.SetTargetValue(typeof (DateTime), attributeDataResult.AttributeData.ServerTimestamp);
					break;

				case UADataMappingKind.ServerTimestampLocal:
					// Designed for "Value"
					if (attributeDataResult.Exception == null)
						this.SetTargetValue(typeof (DateTime), attributeDataResult.AttributeData.ServerTimestampLocal);
					break;

				case UADataMappingKind.SourceTimestamp:
					// Designed for "Value"
					if (attributeDataResult.Exception == null)
						this.SetTargetValue(typeof (DateTime), attributeDataResult.AttributeData.SourceTimestamp);
					break;

				case UADataMappingKind.SourceTimestampLocal:
					// Designed for "Value"
					if (attributeDataResult.Exception == null)
						this.SetTargetValue(typeof (DateTime), attributeDataResult.AttributeData.SourceTimestampLocal);
					break;

				case UADataMappingKind.StatusCode:
					// Designed for "Value"
					if (attributeDataResult.Exception == null)
						this.SetTargetValue(typeof (UAStatusCode), attributeDataResult.AttributeData.StatusCode);
					break;

				// ErrorId, Exception, ErrorMessage and any other kinds fall through here. The cast
				// selects the general overload, so this is not a recursive call to the same
				// method.
				default:
					// Backup
					SetResult((BriviNex.BaseLib.OperationModel.OperationResult) attributeDataResult);
					break;
			}
		}


		/// <summary>
		/// Sets the result of a general operation into the target value.
		/// </summary>
		/// <param name="operationResult">Operation result.</param>
		internal void SetResult([NotNull] BriviNex.BaseLib.OperationModel.OperationResult operationResult)
		{
			// Kinds not listed leave the target unchanged. Calls forwarded from the attribute
			// overload never reach the Result case, because that overload handles Result itself.
			switch (Kind)
			{
				case UADataMappingKind.Result:
					this.SetTargetValue(typeof(BriviNex.BaseLib.OperationModel.OperationResult), operationResult);
					break;

				case UADataMappingKind.ErrorId:
					// The error id is passed as a string and may be null when the operation
					// succeeded.
					this.SetTargetValue(typeof(string), (operationResult.ErrorId));
					break;

				case UADataMappingKind.Exception:
					this.SetTargetValue(typeof(Exception), operationResult.Exception);
					break;

				case UADataMappingKind.ErrorMessage:
					this.SetTargetValue(typeof(string), (operationResult.ErrorMessage));
					break;
			}
		}


		/// <summary>
		/// Overridden. Handles the operation through the context.
		/// </summary>
		/// <param name="operationContext">Operation context.</param>
		/// <param name="active">Subscription should be active (<c>true</c>) or inactive (<c>false</c>)</param>
		internal override void Subscribe([NotNull] UAClientOperationContext operationContext, bool active)
		{
			// Allow the base to do pre-processing
			base.Subscribe(operationContext, active);

			// Only registers with the context and does not change Subscribed. The checks below
			// keep repeated calls from registering a second subscription or an unsubscribe that
			// has nothing to remove.
			if (this.MapOperation(UADataMappingOperations.Subscribe))
			{
				if (active)
				{
					if (!Subscribed)
						operationContext.RegisterSubscribeData(this); // only if not already subscribed
				}
				else if (Subscribed)
				{
					// Unsubscribe only if there is a subscription available
					operationContext.RegisterUnsubscribeData(this);
				}
			}
		}


		/// <summary>
		/// Overridden. Handles the operation through the context.
		/// </summary>
		/// <param name="operationContext">Operation context.</param>
		internal override void Write([NotNull] UAClientOperationContext operationContext)
		{
			// Allow the base to do pre-processing
			base.Write(operationContext);

			// Registered mappings are handled by the context, which decides what value gets
			// written.
			if (this.MapOperation(UADataMappingOperations.Write))
			{
				operationContext.RegisterWriteData(this);
			}
		}


		private bool MapOperation(UADataMappingOperations operationToTest)
		{
			// Any shared bit counts as a match. For example, Operations set to Read|Write tested
			// against Subscribe gives None, so the result is false.
			return (this.Operations & operationToTest) != UADataMappingOperations.None;

		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
