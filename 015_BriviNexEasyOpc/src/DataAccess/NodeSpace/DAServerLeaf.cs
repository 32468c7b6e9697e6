using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
	/// <summary>
	/// Leaf of OPC services' node tree - on the server side.
	/// </summary>
	[Serializable]
	[ToolboxItem(false)]
	[DisplayName("OPC-DA Server Leaf")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(DAServerLeafConverter))]
	internal class DAServerLeaf : DALeafFrontEnd, IValueEquatable
	{
		#region Attributes
		/// <summary>
		/// Starts at DefaultAccessRights without going through the setter, so no change handler is
		/// attached for this initial instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
		private DAAccessRight _accessRights = DefaultAccessRights;
		[DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
		private VarType _canonicalDataType = DefaultCanonicalDataType;

		/// <summary>
		/// Set only by the ReadValue setter; stays default(DateTime) until a value is assigned and
		/// is then sent with reads.
		/// </summary>
		private DateTime _readTimestamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
		private object _readValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
		private object _writeValue;
		#endregion

		#region Construction

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerLeaf"/> class. Default constructor.
		/// </summary>
		public DAServerLeaf() : this("")
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerLeaf"/> class. Copy constructor.
		/// </summary>
		/// <param name="serverLeaf">Leaf object to be copied.</param>
		public DAServerLeaf([NotNull] DAServerLeaf serverLeaf) : base(Check.PassThroughNonNull(serverLeaf, "serverLeaf"))
		{
			CanonicalDataType = serverLeaf.CanonicalDataType;
			AccessRights = serverLeaf.AccessRights;
			this._readValue = serverLeaf._readValue;
			this._readTimestamp = serverLeaf._readTimestamp;
			this._writeValue = serverLeaf._writeValue;
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerLeaf"/> class. Construction with basic properties, with canonical data type defaulted (to VT_EMPTY).
		/// </summary>
		/// <param name="name">Simple name of the node.</param>
		public DAServerLeaf([NotNull] string name) : this(Check.PassThroughNonNull(name, "name"), DefaultCanonicalDataType)
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerLeaf"/> class. Construction with basic properties, with canonical data type specified.
		/// </summary>
		/// <param name="name">Simple name of the node.</param>
		/// <param name="canonicalDataType">Canonical data type of the leaf node.</param>
		public DAServerLeaf([NotNull] string name, [NotNull] VarType canonicalDataType)
			: this(Check.PassThroughNonNull(name, "name"),
			Check.PassThroughNonNull(canonicalDataType, "canonicalDataType"),
			DefaultAccessRights)
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of <see cref="DAServerLeaf"/> class. Construction with basic properties, with canonical data type and access rights specified.
		/// </summary>
		/// <param name="name">Simple name of the node.</param>
		/// <param name="canonicalDataType">Canonical data type of the leaf node.</param>
		/// <param name="accessRights">Access rights of the leaf node.</param>
		public DAServerLeaf([NotNull] string name, [NotNull] VarType canonicalDataType, [NotNull] DAAccessRight accessRights)
			: base(Check.PassThroughNonNull(name, "name"))
		{
			// Assigned through the setters so the validation hook runs and the PropertyChanged
			// subscription is attached.
			CanonicalDataType = canonicalDataType;
			AccessRights = accessRights;
		}

		#endregion

		#region Public Class Properties

		/// <summary>
		/// Access Rights default value.
		/// </summary>
		[NotNull]
		public static DAAccessRight DefaultAccessRights
		{
			// Returns a fresh cast on every get; the ShouldSerialize and equality checks depend on
			// how DAAccessRight defines !=.
			get { return (DAAccessRight) DAAccessRights.Both; }
		}

		/// <summary>
		/// Canonical Data Type default value.
		/// </summary>
		[NotNull]
		public static VarType DefaultCanonicalDataType
		{
			// Same pattern as DefaultAccessRights: a value built on each get.
			get { return (VarType) VarTypes.Empty; }
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The access rights of this leaf (e.g. readable, writeable).
		/// </summary>
		[Description("The access rights of this leaf (e.g. readable, writeable).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Access Rights")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public DAAccessRight AccessRights
		{
			get { return this._accessRights; }
			set
			{
				DAAccessRight oldValue = this._accessRights;
				this._accessRights = value;
				// Handlers are swapped only on a real change, so setting an equal value neither
				// duplicates nor drops the subscription.
				if (this._accessRights != oldValue)
				{
					// Unsubscribes from the old value so later edits to a replaced object no
					// longer reach this leaf's back-end.
					if (oldValue != null)
						oldValue.PropertyChanged -= AccessRightsOnPropertyChanged;
					// Pushes the new value to the back-end before subscribing to it.
					OnAccessRightsChange(oldValue);
					if (this._accessRights != null)
						this._accessRights.PropertyChanged += AccessRightsOnPropertyChanged;
				}
			}
		}

		/// <summary>
		/// The canonical data type of this leaf.
		/// </summary>
		[Description("The canonical data type of this leaf.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Canonical Data Type")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public VarType CanonicalDataType
		{
			get { return this._canonicalDataType; }
			set
			{
				// Validation runs before any state changes, so a rejected value leaves the leaf
				// untouched.
				CheckCanonicalDataType(value);
				VarType oldValue = this._canonicalDataType;
				this._canonicalDataType = value;
				if (this._canonicalDataType != oldValue)
				{
					if (oldValue != null)
						oldValue.PropertyChanged -= CanonicalDataTypeOnPropertyChanged;
					OnCanonicalDataTypeChange(oldValue);
					if (this._canonicalDataType != null)
						this._canonicalDataType.PropertyChanged += CanonicalDataTypeOnPropertyChanged;
				}
			}
		}

		/// <summary>
		/// Determines whether the value type of the OPC leaf is CLS-compliant.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(true)]
		[Description("Determines whether the value type of the OPC leaf is CLS-compliant.")]
		[DisplayName("Is CLS-compliant")]
		public virtual bool IsClsCompliant { get { return true; } }

		/// <summary>
		/// Back-end of this leaf.
		/// </summary>
		[Browsable(false)]
		[CanBeNull]
		[DefaultValue(null)]
		[PropertyBehavior(true)]
		public new IDALeafBackEnd LeafBackEnd
		{
			// Narrows the base back-end to the DA interface; a base back-end of another type would
			// throw here on cast.
			get { return (IDALeafBackEnd) base.LeafBackEnd; }
			set { base.LeafBackEnd = value; }
		}

		/// <summary>
		/// The leaf value seen by OPC reads.
		/// </summary>
		[CanBeNull]
		[Category("Online")]
		[DefaultValue(null)]
		[DisplayName("Read Value")]
		[Description("The leaf value seen by OPC reads.")]
		[PropertyBehavior(true)]
		public virtual object ReadValue
		{
			get { return this._readValue; }
			set
			{
				CheckValue(value);
				// The timestamp is taken at assignment in UTC and reported with later reads, not
				// at the moment of the read.
				this._readTimestamp = DateTime.UtcNow;
				this._readValue = value;
			}
		}

		/// <summary>
		/// The leaf value modified by OPC writes.
		/// </summary>
		[CanBeNull]
		[Category("Online")]
		[DefaultValue(null)]
		[DisplayName("Write Value")]
		[Description("The leaf value modified by OPC writes.")]
		[PropertyBehavior(true)]
		public virtual object WriteValue
		{
			get { return this._writeValue; }
			set
			{
				// Only validated and stored; incoming client writes go to the Write event, not to
				// this property.
				CheckValue(value);
				this._writeValue = value;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// String representation.
		/// </summary>
		/// <returns>The value returned by this method is intended for diagnostic purposes only.</returns>
		public override string ToString()
		{
			// Diagnostic text such as "name [type]".
			return string.Format("{0} [{1}]", DeclarationString, CanonicalDataType);
		}
		#endregion

		#region External Events

		/// <summary>
		/// Raised to obtain the data for OPC read.
		/// </summary>
		[Description("Raised to obtain the data for OPC read.")]
		[DisplayName("Read")]
		[field: NonSerialized]
		public event EventHandler<DALeafReadEventArgs> Read;
		/// <summary>
		/// Raised to provide the OPC write data.
		/// </summary>
		[Description("Raised to provide the OPC write data.")]
		[DisplayName("Write")]
		[field: NonSerialized]
		public event EventHandler<DALeafWriteEventArgs> Write;
		#endregion

		#region OPCNode Overrides
		/// <summary>
		/// Create a copy of this object (polymorphically).
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		#endregion

		#region IValueEquatable Implementation (and related)

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to another instance of a (possibly) different type.
		/// </summary>
		/// <param name="other">Another instance of a (possibly) different type to compare.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		public bool ValueEquals(object other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			if (other.GetType() != this.GetType()) return false;
			return ValueEquals((DAServerLeaf) other);
		}

		/// <summary>
		/// Determines whether this instance is equal (compares by value) to another instance.
		/// </summary>
		/// <param name="other">Another instance to compare.</param>
		/// <returns>True if this instance is equal to other, false otherwise.</returns>
		protected bool ValueEquals([NotNull] DAServerLeaf other)
		{
			// References compare with ==, so values and rights compare by whatever equality their
			// types define; ReadValue and WriteValue compare by reference unless their types say
			// otherwise.
			if (other == this) return true;
			return
				base.ValueEquals(other) &&
				AccessRights == other.AccessRights &&
				CanonicalDataType == other.CanonicalDataType &&
				IsClsCompliant == other.IsClsCompliant &&
				ReadValue == other.ReadValue && WriteValue == other.WriteValue;
		}
		#endregion

		#region Miscellaneous Methods
		/// <summary>
		/// Edits inside the current AccessRights object are pushed to the back-end even though the
		/// property itself is unchanged.
		/// </summary>
		private void AccessRightsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			UpdateBackEndAccessRights();
		}

		private void CanonicalDataTypeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
		{
			UpdateBackEndCanonicalDataType();
		}

		/// <summary>
		/// Override point to reject data types; throwing stops the setter before any change is
		/// made.
		/// </summary>
		protected virtual void CheckCanonicalDataType([NotNull] VarType canonicalDataType)
		{
		}

		/// <summary>
		/// Override point validating values for both ReadValue and WriteValue.
		/// </summary>
		protected virtual void CheckValue([CanBeNull] object value)
		{
		}

		[NotNull]
		private DAServerLeaf DeepClone()
		{
			return new DAServerLeaf(this);
		}

		[NotNull]
		protected virtual DALeafReadEventArgs NewLeafReadEventArgs([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, int errorCode)
		{
			// The timestamp is validated before the arguments are built, so a read from a
			// never-set ReadValue fails here if the validator rejects default(DateTime).
			DAUtilities.ValidateTime(timestamp, "timestamp");
			return new DALeafReadEventArgs(new DAVtq(value, timestamp, quality), errorCode);
		}

		[NotNull]
		protected virtual DALeafWriteEventArgs NewLeafWriteEventArgs([CanBeNull] object value, bool timestampPresent, DateTime timestamp, bool qualityPresent,
			[NotNull] DAQuality quality, int errorCode)
		{
			// The timestamp is validated even when the client sent none.
			DAUtilities.ValidateTime(timestamp, "timestamp");
			return new DALeafWriteEventArgs(new DAVtq(value, timestamp, quality), timestampPresent, qualityPresent, errorCode);
		}

		protected override void OnLeafBackEndChange(ILeafBackEnd oldValue)
		{
			// Base runs first so LeafBackEnd already returns the new back-end when it is read
			// below.
			base.OnLeafBackEndChange(oldValue);

			if (oldValue != null)
			{
				// Unhooks the old back-end so it no longer forwards requests to this leaf.
				IDALeafBackEnd leafBackEnd = (IDALeafBackEnd) oldValue;
				leafBackEnd.Read -= LeafBackEndOnRead;
				leafBackEnd.Write -= LeafBackEndOnWrite;
			}

			IDALeafBackEnd newBackEnd = LeafBackEnd;
			if (newBackEnd != null)
			{
				// A new back-end gets this leaf's current settings before its events are hooked.
				UpdateBackEndAccessRights();
				UpdateBackEndCanonicalDataType();

				newBackEnd.Read += LeafBackEndOnRead;
				newBackEnd.Write += LeafBackEndOnWrite;
			}
		}

		protected virtual void RaiseRead([NotNull] DALeafReadEventArgs e)
		{
			// Copied to a local so a handler removed on another thread cannot cause a null call.
			var h = Read;
			if (h != null)
				h(this, e);
		}

		protected virtual void RaiseWrite([NotNull] DALeafWriteEventArgs e)
		{
			var h = Write;
			if (h != null)
				h(this, e);
		}

		private void LeafBackEndOnRead([NotNull] object sender, [NotNull] DALeafReadEventArgs leafReadEventArgs)
		{
			// Reads are answered from the stored ReadValue with good quality; Read handlers may
			// replace the Vtq in e before it is copied back.
			DALeafReadEventArgs e = NewLeafReadEventArgs(this._readValue, this._readTimestamp, (DAQuality) DAQualities.GoodNonspecific, leafReadEventArgs.ErrorCode);
			RaiseRead(e);
			// Copying the Vtq back is how the back-end receives the result.
			leafReadEventArgs.Vtq = e.Vtq;
		}

		private void LeafBackEndOnWrite([NotNull] object sender, [NotNull] DALeafWriteEventArgs leafWriteEventArgs)
		{
			// Client data is re-wrapped so Write handlers see it through overridable argument
			// creation.
			DALeafWriteEventArgs e = NewLeafWriteEventArgs(leafWriteEventArgs.Vtq.Value, leafWriteEventArgs.TimestampPresent, leafWriteEventArgs.Vtq.Timestamp,
				leafWriteEventArgs.QualityPresent, leafWriteEventArgs.Vtq.Quality, leafWriteEventArgs.ErrorCode);
			RaiseWrite(e);
			// Only the error code returns to the back-end; any other change handlers make to e is
			// dropped.
			leafWriteEventArgs.ErrorCode = e.ErrorCode;
		}

		[UsedImplicitly, ObjectInvariantMethod]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK")]
		private void ObjectInvariant()
		{
		}

		private void OnAccessRightsChange([CanBeNull] DAAccessRight oldValue)
		{
			UpdateBackEndAccessRights();
		}

		private void OnCanonicalDataTypeChange([CanBeNull] VarType oldValue)
		{
			UpdateBackEndCanonicalDataType();
		}

		private void UpdateBackEndAccessRights()
		{
			if (LeafBackEnd != null)
				LeafBackEnd.AccessRights = (DAAccessRight)(long)(uint)(int) this._accessRights.InternalValue;
		}

		private void UpdateBackEndCanonicalDataType()
		{
			if (LeafBackEnd != null)
				LeafBackEnd.CanonicalDataType = (VarType) this._canonicalDataType.InternalValue;
		}

		/// <summary>
		/// Designer Reset and ShouldSerialize hooks, matched by name, for the hidden property.
		/// </summary>
		private void ResetAccessRights()
		{
			AccessRights = DefaultAccessRights;
		}

		private bool ShouldSerializeAccessRights()
		{
			return AccessRights != DefaultAccessRights;
		}

		private void ResetCanonicalDataType()
		{
			CanonicalDataType = DefaultCanonicalDataType;
		}

		private bool ShouldSerializeCanonicalDataType()
		{
			return CanonicalDataType != DefaultCanonicalDataType;
		}
		#endregion
	}
}
