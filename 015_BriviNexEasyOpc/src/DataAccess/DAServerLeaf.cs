using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess
{
	/// <summary>
	/// Base for leaves (nodes without children) in the OPC Data Access directory tree.
	/// </summary>

	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Serializable]
	[ToolboxItem(false)]
	[TypeConverter(typeof(DAServerLeafConverter))]
	public class DAServerLeaf : DALeafFrontEnd
	{
		/// <summary>
		/// The access rights this leaf allows (e.g. readable, writeable).
		/// </summary>
		/// <value>The access rights.</value>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
		[Description("The access rights of this leaf (e.g. readable, writeable).")]
		[NotNull]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DAAccessRight AccessRights
		{
			get
			{
				Contract.Ensures(Contract.Result<DAAccessRight>() != null);

				return _accessRights;
			}
			set
			{
				Contract.Requires<ArgumentNullException>(value != null, "value");

				// The old value is kept so its handler can be detached after the field has moved
				// on to the new one.
				DAAccessRight accessRights = _accessRights;
				_accessRights = value;
				// When the new value compares equal to the old one nothing else happens: handlers
				// stay attached and the back-end is not updated again.
				if (_accessRights != accessRights)
				{
					// Deregister from changes in the old value (skip when it is null)
					if (ObjectUtilities.IsNotNull(accessRights))
					{
						accessRights.PropertyChanged -= AccessRightsOnPropertyChanged;
					}

					// Runs after the field is assigned because the back-end update reads
					// _accessRights, not the argument passed in.
					OnAccessRightsChange(accessRights);

					// Register with changes in the current value (skip when it is null)
					if (ObjectUtilities.IsNotNull(_accessRights))
					{
						// Listening to the current value means edits made inside that object also
						// reach the back-end, not only replacement of the whole property.
						_accessRights.PropertyChanged += AccessRightsOnPropertyChanged;
					}
				}
			}
		}

		/// <summary>
		/// The data type of the leaf in the back-end.
		/// </summary>
		/// <value>The canonical data type.</value>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
		[Description("The canonical data type of this leaf.")]
		[NotNull]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public VarType CanonicalDataType
		{
			get
			{
				Contract.Ensures(Contract.Result<VarType>() != null);

				return _canonicalDataType;
			}
			set
			{
				Contract.Requires<ArgumentNullException>(value != null, "value");

				// The check runs before anything is assigned, so a type rejected by an override
				// leaves the field, the handlers and the back-end unchanged.
				CheckCanonicalDataType(value);
				VarType canonicalDataType = _canonicalDataType;
				_canonicalDataType = value;
				if (_canonicalDataType != canonicalDataType)
				{
					// Deregister from changes in the old value (skip when it is null)
					if (ObjectUtilities.IsNotNull(canonicalDataType))
					{
						canonicalDataType.PropertyChanged -= CanonicalDataTypeOnPropertyChanged;
					}

					// Same order as for access rights: the field must already hold the new type
					// when the back-end is updated.
					OnCanonicalDataTypeChange(canonicalDataType);

					// Register with changes in the current value (skip when it is null)
					if (ObjectUtilities.IsNotNull(_canonicalDataType))
					{
						_canonicalDataType.PropertyChanged += CanonicalDataTypeOnPropertyChanged;
					}
				}
			}
		}

		/// <summary>
		/// Determines whether the value type of the leaf is CLS-compliant.
		/// </summary>
		/// <value>True if the value type is CLS-compliant; false otherwise.</value>
		[Category("Classification")]
		[Description("Determines whether the value type of the OPC leaf is CLS-compliant.")]
		[DefaultValue(true)]
		public virtual bool IsClsCompliant
		{
			get
			{
				// Virtual so that leaves with other value types can report false; the result takes
				// part in equality.
				return true;
			}
		}

		/// <inheritdoc/>
		[Browsable(false)]
		[CanBeNull]
		[DefaultValue(null)]
		[PropertyBehavior(true)]
		public new IDALeafBackEnd LeafBackEnd
		{
			get
			{
				// A null back-end passes the cast; a non-null one that does not implement
				// IDALeafBackEnd makes this getter throw InvalidCastException.
				return (IDALeafBackEnd)base.LeafBackEnd;
			}
			set
			{
				base.LeafBackEnd = value;
			}
		}

		/// <summary>
		/// The leaf value seen by clients on OPC reads.
		/// </summary>
		/// <value>The ReadValue.</value>
		[CanBeNull]
		[Description("The leaf value seen by OPC reads.")]
		[Category("Online")]
		[DefaultValue(null)]
		[PropertyBehavior(true)]
		public virtual object ReadValue
		{
			get
			{
				return _readValue;
			}
			set
			{
				// A value rejected by CheckValue leaves both the value and its timestamp as they
				// were.
				CheckValue(value);
				// Taken in UTC when the value is assigned, and reported to clients by the read
				// handler, so a client read sees the time of the last assignment rather than the
				// time of the read.
				_readTimestamp = DateTime.UtcNow;
				_readValue = value;
			}
		}

		/// <summary>
		/// The leaf value received from the OPC clients on OPC writes.
		/// </summary>
		/// <value>The WriteValue.</value>
		[CanBeNull]
		[Description("The leaf value modified by OPC writes.")]
		[Category("Online")]
		[DefaultValue(null)]
		[PropertyBehavior(true)]
		public virtual object WriteValue
		{
			get
			{
				return _writeValue;
			}
			set
			{
				// Unlike ReadValue, no timestamp is recorded here.
				CheckValue(value);
				_writeValue = value;
			}
		}

		/// <summary>
		/// The access rights this leaf allows (e.g. readable, writeable) by default.
		/// </summary>
		/// <value>The access rights.</value>
		[NotNull]
		public static DAAccessRight DefaultAccessRights
		{
			get
			{
				Contract.Ensures(Contract.Result<DAAccessRight>() != null);

				// Also the reference point for ResetAccessRights and ShouldSerializeAccessRights.
				return DAAccessRights.ReadWritable;
			}
		}

		/// <summary>
		/// The data type this leaf uses in the back-end by default.
		/// </summary>
		/// <value>The canonical data type.</value>
		[NotNull]
		public static VarType DefaultCanonicalDataType
		{
			get
			{
				Contract.Ensures(Contract.Result<VarType>() != null);

				// Also the reference point for ResetCanonicalDataType and
				// ShouldSerializeCanonicalDataType.
				return VarTypes.Empty;
			}
		}

		/// <summary>
		/// Compares two <see cref="DAServerLeaf"/> objects for equality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		public static bool operator ==([CanBeNull] DAServerLeaf left, [CanBeNull] DAServerLeaf right)
		{
			// object.Equals treats two nulls as equal and a single null as unequal before calling
			// the virtual Equals, so neither operand needs a null check here.
			return object.Equals(left, right);
		}

		/// <summary>
		/// Compares two <see cref="DAServerLeaf"/> objects for inequality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		public static bool operator !=([CanBeNull] DAServerLeaf left, [CanBeNull] DAServerLeaf right)
		{
			return !object.Equals(left, right);
		}

		///<summary>
		///Returns a string that represents the current object.
		///</summary>
		///<returns>
		///a string that represents the current object.
		///</returns>
		///<filterpriority>2</filterpriority>
		public override string ToString()
		{
			Contract.Ensures(Contract.Result<string>() != null);

			// Uses the current culture, so the text can differ between machines and is meant for
			// display only.
			string result = string.Format(CultureInfo.CurrentCulture, "{0} [{1}]", DeclarationString, CanonicalDataType);
			return result;
		}

		/// <summary>
		/// Occurs when the back-end leaf has been read externally (e.g. by a client).
		/// </summary>
		[Description("Raised to obtain the data for OPC read.")]
		[field: NonSerialized]
		public event EventHandler<DALeafReadEventArgs> Read;

		/// <summary>
		/// Occurs when the back-end leaf is written (e.g. by a client).
		/// </summary>
		[Description("Raised to provide the OPC write data.")]
		[field: NonSerialized]
		public event EventHandler<DALeafWriteEventArgs> Write;

		/// <summary>
		/// Checks the canonical data type.
		/// </summary>
		/// <param name="canonicalDataType">The canonical data type to check.</param>
		/// <exception cref="T:System.ArgumentException">The canonical data type is not suitable for this leaf.</exception>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="canonicalDataType"/> is <see langword="null"/>.</exception>
		protected virtual void CheckCanonicalDataType([NotNull] VarType canonicalDataType)
		{
			Contract.Requires<ArgumentNullException>(canonicalDataType != null, "canonicalDataType");
		}

		/// <summary>
		/// Checks the leaf value.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <exception cref="T:System.ArgumentException">The value is not suitable for this leaf.</exception>
		protected virtual void CheckValue([CanBeNull] object value)
		{
		}

		/// <summary>
		/// Compares to another object for value equality.
		/// </summary>
		/// <param name="other"></param>
		/// <returns>A boolean indicating whether all properties of the bojects are the same.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] DAServerLeaf other)
		{
			Contract.Requires<ArgumentNullException>(other != null, "other");

			// The two-argument Equals calls resolve to the static object.Equals, so a null value
			// on both sides counts as equal.
			return
				base.Equals(other) &&
				AccessRights == other.AccessRights &&
				CanonicalDataType == other.CanonicalDataType &&
				IsClsCompliant == other.IsClsCompliant &&
				Equals(ReadValue, other.ReadValue) &&
				Equals(WriteValue, other.WriteValue);
		}

		///<summary>
		///Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
		///</summary>
		///
		///<returns>
		///true if the specified object  is equal to the current object; otherwise, false.
		///</returns>
		///
		///<param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>. </param>
		///<filterpriority>2</filterpriority>
		protected override bool Equals2(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// An exact type match keeps equality symmetric: a leaf never equals an instance of a
			// derived type, even when all shared properties match.
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((DAServerLeaf)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="T:System.Object"></see>.</returns>
		protected override int GetHashCode2()
		{
			// Only the base part feeds the hash. This stays consistent with Equals, which also
			// requires the base parts to be equal, so equal leaves always hash alike.
			int result = base.GetHashCode2();
			return result;
		}

		/// <summary>
		/// Returns a <see cref="DALeafReadEventArgs"/> object to be used when reading.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="timestamp">The timestamp.</param>
		/// <param name="quality">The quality.</param>
		/// <param name="errorCode">The error code to return as a result of the operation.</param>
		/// <returns>A new object to be used when raising the read event.</returns>
		[NotNull]
		protected virtual DALeafReadEventArgs NewLeafReadEventArgs([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, int errorCode)
		{
			Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
			Contract.Requires(DAUtilities.IsValidTime(timestamp));
			Contract.Requires<ArgumentNullException>(quality != null, "quality");
			Contract.Ensures(Contract.Result<DALeafReadEventArgs>() != null);

			// Value, timestamp and quality travel together as one VTQ; the error code stays
			// outside it.
			DAVtq variant = new DAVtq(value, timestamp, quality);
			DALeafReadEventArgs result = new DALeafReadEventArgs(variant, errorCode);
			return result;
		}

		/// <summary>
		/// Returns a <see cref="DALeafWriteEventArgs"/> object to be used when writing.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="timestampPresent">if set to <c>true</c> timestamp is present.</param>
		/// <param name="timestamp">The timestamp.</param>
		/// <param name="qualityPresent">if set to <c>true</c> quality is present.</param>
		/// <param name="quality">The quality.</param>
		/// <param name="errorCode">The error code to return as a result of the operation.</param>
		/// <returns>
		/// A new object to be used when raising the write event.
		/// </returns>
		[NotNull]
		protected virtual DALeafWriteEventArgs NewLeafWriteEventArgs([CanBeNull] object value, bool timestampPresent, DateTime timestamp, bool qualityPresent, [NotNull] DAQuality quality, int errorCode)
		{
			Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
			Contract.Requires(DAUtilities.IsValidTime(timestamp));
			Contract.Requires<ArgumentNullException>(quality != null, "quality");
			Contract.Ensures(Contract.Result<DALeafWriteEventArgs>() != null);

			// Timestamp and quality always go into the VTQ; the presence flags tell handlers
			// whether the client actually supplied them.
			DAVtq variant = new DAVtq(value, timestamp, quality);
			DALeafWriteEventArgs result = new DALeafWriteEventArgs(variant, timestampPresent, qualityPresent, errorCode);
			return result;
		}

		/// <inheritdoc/>
		protected override void OnLeafBackEndChange(ILeafBackEnd oldValue)
		{
			// Call the base class code
			// ReSharper disable once BaseMethodCallWithDefaultParameter
			base.OnLeafBackEndChange(oldValue);

			// Handlers come off the old back-end first, otherwise it would keep raising reads and
			// writes into this leaf. The cast assumes the previous back-end was an IDALeafBackEnd.
			if (oldValue != null)
			{
				IDALeafBackEnd leafBackEnd = (IDALeafBackEnd)oldValue;
				leafBackEnd.Read -= LeafBackEndOnRead;
				leafBackEnd.Write -= LeafBackEndOnWrite;
			}

			if (LeafBackEnd != null)
			{
				// The new back-end receives the current access rights and data type before this
				// leaf starts handling its reads and writes.
				UpdateBackEndAccessRights();
				UpdateBackEndCanonicalDataType();
				LeafBackEnd.Read += LeafBackEndOnRead;
				LeafBackEnd.Write += LeafBackEndOnWrite;
			}
		}

		/// <summary>
		/// Raises the <see cref="Read"/> event.
		/// </summary>
		/// <param name="e">The <see cref="T:BriviNex.EasyOpc.DataAccess.DALeafReadEventArgs"/> instance containing the event data.</param>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="e"/> is <see langword="null"/>.</exception>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected virtual void RaiseRead([NotNull] DALeafReadEventArgs e)
		{
			Contract.Requires<ArgumentNullException>(e != null, "e");

			// With no subscribers nothing is raised and the arguments keep the values they were
			// built with.
			Read?.Invoke(this, e);
		}

		/// <summary>
		/// Raises the <see cref="Write"/> event.
		/// </summary>
		/// <param name="e">The <see cref="T:BriviNex.EasyOpc.DataAccess.DALeafWriteEventArgs"/> instance containing the event data.</param>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="e"/> is <see langword="null"/>.</exception>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected virtual void RaiseWrite([NotNull] DALeafWriteEventArgs e)
		{
			Contract.Requires<ArgumentNullException>(e != null, "e");

			Write?.Invoke(this, e);
		}

		/// <summary>
		/// Resets the default value of the <see cref="AccessRights"/> property.
		/// </summary>
		protected void ResetAccessRights()
		{
			// Goes through the setter so the handlers and the back-end follow the reset.
			AccessRights = DefaultAccessRights;
		}

		/// <summary>
		/// Returns whether the value of the <see cref="AccessRights"/> property should be persisted.
		/// </summary>
		protected bool ShouldSerializeAccessRights()
		{
			// The designer persists the property only when it differs from the default.
			bool result = AccessRights != DefaultAccessRights;
			return result;
		}

		/// <summary>
		/// Resets the default value of the <see cref="CanonicalDataType"/> property.
		/// </summary>
		protected void ResetCanonicalDataType()
		{
			CanonicalDataType = DefaultCanonicalDataType;
		}

		/// <summary>
		/// Returns whether the value of the <see cref="CanonicalDataType"/> property should be persisted.
		/// </summary>
		protected bool ShouldSerializeCanonicalDataType()
		{
			bool result = CanonicalDataType != DefaultCanonicalDataType;
			return result;
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		private void AccessRightsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			Contract.Requires<ArgumentNullException>(sender != null, "sender");
			Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");

			// Any property change of the access-rights object resends the whole value to the
			// back-end.
			UpdateBackEndAccessRights();
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		private void CanonicalDataTypeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			Contract.Requires<ArgumentNullException>(sender != null, "sender");
			Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");

			UpdateBackEndCanonicalDataType();
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		private void LeafBackEndOnRead([NotNull] object sender, [NotNull] DALeafReadEventArgs leafReadEventArgs)
		{
			// Answers a back-end read from the stored ReadValue and its timestamp, always with
			// good non-specific quality and the incoming error code. Read subscribers may replace
			// the VTQ, and only the VTQ is handed back to the back-end.
			Contract.Requires<ArgumentNullException>(sender != null, "sender");
			Contract.Requires<ArgumentNullException>(leafReadEventArgs != null, "leafReadEventArgs");

			// Create event arguments for OPC-specific attributes
			DALeafReadEventArgs opcLeafReadEventArgs = NewLeafReadEventArgs(_readValue, _readTimestamp, DAQualities.GoodNonSpecific, leafReadEventArgs.ErrorCode);
			// Raise the event
			RaiseRead(opcLeafReadEventArgs);
			// Allow the external caller to modify the value to be returned
			leafReadEventArgs.Vtq = opcLeafReadEventArgs.Vtq;
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		private void LeafBackEndOnWrite([NotNull] object sender, [NotNull] DALeafWriteEventArgs leafWriteEventArgs)
		{
			// Passes the client's VTQ and presence flags on to Write subscribers. Only the error
			// code comes back to the back-end, so subscribers report the outcome of a write
			// through it; WriteValue is not touched here.
			Contract.Requires<ArgumentNullException>(sender != null, "sender");
			Contract.Requires<ArgumentNullException>(leafWriteEventArgs != null, "leafWriteEventArgs");

			// Create event arguments for OPC-specific attributes
			DALeafWriteEventArgs opcLeafWriteEventArgs = NewLeafWriteEventArgs(leafWriteEventArgs.Vtq.Value, leafWriteEventArgs.TimestampPresent, leafWriteEventArgs.Vtq.Timestamp,
				leafWriteEventArgs.QualityPresent, leafWriteEventArgs.Vtq.Quality, leafWriteEventArgs.ErrorCode);
			// Raise the event
			RaiseWrite(opcLeafWriteEventArgs);
			// Allow the external caller to modify the value to be returned
			leafWriteEventArgs.ErrorCode = opcLeafWriteEventArgs.ErrorCode;
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
		private void OnAccessRightsChange([CanBeNull] DAAccessRight oldValue)
		{
			// The old value is not needed because the back-end only ever receives the current one.
			UpdateBackEndAccessRights();
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
		private void OnCanonicalDataTypeChange([CanBeNull] VarType oldValue)
		{
			UpdateBackEndCanonicalDataType();
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		private void UpdateBackEndAccessRights()
		{
			// Without a back-end there is nothing to update; the value is pushed when one is
			// attached.
			if (LeafBackEnd != null)
			{
				// (Zero-extend the 32-bit value - should be safe for our purposes)
				LeafBackEnd.AccessRights = (DAAccessRight)(uint)_accessRights.InternalValue;
			}
		}

		/// <remarks>
		/// XML property documentation is missing because this member is private.
		/// </remarks>
		private void UpdateBackEndCanonicalDataType()
		{
			if (LeafBackEnd != null)
			{
				// (Zero-extend if 16-bit unsigned integer to 32-bit - should be safe for our purposes)
				LeafBackEnd.CanonicalDataType = (VarType)(ushort)_canonicalDataType.InternalValue;
			}
		}

		/// <summary>
		/// Member variable for the property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private DAAccessRight _accessRights;

		/// <summary>
		/// Member variable for the property.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private VarType _canonicalDataType;

		/// <summary>
		/// Member variable holding read timestamp.
		/// </summary>
		private DateTime _readTimestamp;

		/// <summary>
		/// Member variable for the property. Keeps the value seen by OPC Reads.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private object _readValue;

		/// <summary>
		/// Member variable for the property. Keeps the values received from OPC Writes.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object _writeValue;

		#region Contracts

		/// <summary>
		/// Specifies class invariants. Code contracts use only. DO NOT CALL MANUALLY.
		/// </summary>
		[ContractInvariantMethod]
		protected override void ObjectInvariant()
		{
			base.ObjectInvariant();

			// Both setters reject null, so once the fields are set neither can become null through
			// them.
			Contract.Invariant(_accessRights != null);
			Contract.Invariant(_canonicalDataType != null);
			Contract.Invariant(DAUtilities.IsValidTime(_readTimestamp));
		}

		#endregion
	}
}
