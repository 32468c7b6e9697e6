using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Filtering;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Defines the conditions under which an event notification should be reported.
	/// </summary>
    /// <seealso cref="IUAClient.SubscribeEvents(UANode,TimeSpan,UAEventFilter)"/>
    /// <seealso cref="IUAClientAsync.SubscribeEvents(UANode,TimeSpan,UAEventFilter,Action{UAEventNotificationEventArgs},Action{UAEventSubscriptionStateChangedEventArgs})"/>
    /// <seealso cref="IUAClient.SubscribeAlarms(UANode,TimeSpan)"/>
    /// <seealso cref="IUAClientAsync.SubscribeAlarms(UANode,TimeSpan,Action{UAAlarmNotificationEventArgs},Action{UAEventSubscriptionStateChangedEventArgs})"/>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAEventFilter))]
	[Guid("BEF1C056-D153-4049-B3D5-2FD57E3049EC")]
    [Serializable]
    [TypeConverter(typeof(Implementation.UAEventFilterConverter))]
	[Description("Defines the conditions under which an event notification should be reported.")]
	[DisplayName("OPC-UA Event Filter")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.UAEventFilterInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAEventFilter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAEventFilter : Parameters, ComTypes._UAEventFilter, INotifyPropertyChanged
    {
        /// <summary>
        /// The default values of the <see cref="WhereClause"/> property.
        /// </summary>
        public const UAContentFilterElement DefaultWhereClause = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _constructed;

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
		/// Default constructor.
		/// </summary>
        [ThrowsNothing]
        public UAEventFilter()
            : this(whereClause: null, selectClauses: DefaultSelectClauses)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="eventFilter">
        /// The <see cref="UAEventFilter"/> instance to copy from.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UAEventFilter([NotNull] UAEventFilter eventFilter)
            : this(
                whereClause:
                eventFilter.PassThroughNonNull(nameof(eventFilter)).WhereClause == null
                    ? null
                    : new UAContentFilterElement(eventFilter.WhereClause),
                selectClauses: new UAAttributeFieldCollection(eventFilter.PassThroughNonNull(nameof(eventFilter))
                    .SelectClauses.Select(field =>
                    {
                        // Each field is copied so the new filter shares no field objects with the
                        // source. Editing a field in one filter then leaves the other unchanged.
                        return new UAAttributeField(field);
                    }).ToList()))
        {
        }

	    /// <summary>
	    /// A constructor initializing the filter with the specified select clauses.
	    /// </summary>
	    /// <param name="selectClauses">
	    /// A <see cref="T:BriviNex.EasyOpc.UA.UAAttributeFieldCollection"/> instance representing the
	    /// collection of attribute fields to return with each Event in a Notification.
	    /// The instance will not be cloned and will be incorporated directly into the new object.
	    /// </param>
	    [Throws(typeof(ArgumentNullException))]
	    public UAEventFilter([ItemNotNull][NotNull] UAAttributeFieldCollection selectClauses)
            : this(whereClause: null, selectClauses: selectClauses.PassThroughAllNonNull(nameof(selectClauses)))
	    {
	    }

        /// <summary>
        /// A constructor with all the properties as parameters.
        /// </summary>
        /// <param name="whereClause">
        /// A <see cref="UAContentFilterElement"/> instance representing the where clause.
        /// The instance will not be cloned and will be incorporated directly into the new object.
        /// </param>
        /// <param name="selectClauses">
        /// A <see cref="T:BriviNex.EasyOpc.UA.UAAttributeFieldCollection"/> instance representing the
        /// collection of attribute fields to return with each Event in a Notification.
        /// The instance will not be cloned and will be incorporated directly into the new object.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UAEventFilter([CanBeNull] UAContentFilterElement whereClause, [ItemNotNull][NotNull] UAAttributeFieldCollection selectClauses)
        {
            // Every item is checked before any field is assigned, so a rejected collection leaves
            // nothing half-set. The collection is stored without copying, so later changes made
            // through the caller's reference show up in this filter.
            selectClauses.RequiresAllNotNull(nameof(selectClauses));
            WhereClause = whereClause;
            _selectClauses = selectClauses;
            // This is set only after both fields hold their values. The deserialization
            // constructor does not chain to this one, so that path sets the flag in
            // OnDeserializedMethod instead.
            _constructed = true;
        }

        #region Serialization / Deserialization / Cloning

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this deserialization.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UAEventFilter([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // WhereClause may be missing or null in the stream, but SelectClauses must be present
            // and non-null. The key names must match those written in GetObjectData.
            WhereClause = info.GetObject<UAContentFilterElement>("WhereClause");
            _selectClauses = info.GetObjectNotNull<UAAttributeFieldCollection>("SelectClauses");
        }

        #endregion

        #region Public static methods and properties

        /// <summary>
        /// A default value of the <see cref="UAEventFilter"/> type.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAEventFilter Default
        {
            // Each read builds a new instance, so changing the returned filter never affects later
            // callers.
            [ThrowsNothing]
            get => new UAEventFilter();
        }

        /// <summary>
        /// A default value of the <see cref="SelectClauses"/> property.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAAttributeFieldCollection DefaultSelectClauses
        {
            // Each read gives a new empty collection, so callers never share and mutate one
            // default.
            [ThrowsNothing]
            get => new UAAttributeFieldCollection();
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="eventFilter1">A parameter reference, or a null reference</param>
        /// <param name="eventFilter2">Another parameter reference, or a null reference</param>
        /// <returns>true if the two parameters are both null references or if they are equal</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAEventFilter eventFilter1, [CanBeNull] UAEventFilter eventFilter2)
        {
            // This also covers two null references, which count as equal.
            if (ReferenceEquals(eventFilter1, eventFilter2))
            {
                return true;
            }

            // The reference check has already run, so exactly one side is null here and the two
            // are unequal.
            if (eventFilter1 is null || eventFilter2 is null)
            {
                return false;
            }

            // Both operands are typed as UAEventFilter, so the typed Equals overload is called.
            return eventFilter1.Equals(eventFilter2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="eventFilter1">A parameter reference, or a null reference</param>
        /// <param name="eventFilter2">Another parameter reference, or a null reference</param>
        /// <returns>false if the two parameters are both null references or if they are equal</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAEventFilter eventFilter1, 
            [CanBeNull] UAEventFilter eventFilter2)
        {
            // This is defined through == so the two operators always give opposite results.
            return !(eventFilter1 == eventFilter2);
        }

        /// <summary>
        /// An implicit conversion operator from <see cref="UAAttributeFieldCollection"/> type to the <see cref="UAEventFilter"/> type.
        /// </summary>
        /// <param name="selectClauses">
        /// A <see cref="T:BriviNex.EasyOpc.UA.UAAttributeFieldCollection"/> instance representing the
        /// collection of attribute fields to return with each Event in a Notification.
        /// </param>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static implicit operator UAEventFilter([CanBeNull][ItemNotNull] UAAttributeFieldCollection selectClauses)
        {
            // A null collection converts to null. A non-null collection is checked for null items
            // before any filter is built.
            return FromUAAttributeFieldCollection(selectClauses.PassThroughNullOrAllNonNull(nameof(selectClauses)));
        }
        #endregion

        #region Public static operations

        /// <summary>
        /// Converts a <see cref="UAAttributeFieldCollection"/> to an <see cref="UAEventFilter"/>.
        /// </summary>
        /// <param name="selectClauses">
        /// A <see cref="T:BriviNex.EasyOpc.UA.UAAttributeFieldCollection"/> instance representing the
        /// collection of attribute fields to return with each Event in a Notification.
        /// </param>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static UAEventFilter FromUAAttributeFieldCollection([CanBeNull] [ItemNotNull] UAAttributeFieldCollection selectClauses)
        {
            // A null item fails the check even though a null collection is allowed.
            selectClauses.RequiresNullOrAllNotNull(nameof(selectClauses));
            if (selectClauses is not null)
            {
                return new UAEventFilter(selectClauses);
            }
            // Null in gives null out, as the contract annotation states.
            return null;
        }
        #endregion

        #region Public properties


        /// <summary>
		/// Gets or sets the collection of attribute fields to return with each Event in a Notification.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="value"/> is <see langword="null"/> reference.
		/// </exception>
		/// <seealso cref="DefaultSelectClauses"/>
		[NotNull]
        [ItemNotNull]
        [DataMember]
        [Description("Collection of the attribute fields to return with each Event in a Notification.")]
        [DisplayName("Select Clauses")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAAttributeFieldCollection SelectClauses
        {
            [ThrowsNothing]
            get
            {
                return _selectClauses;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The check runs before assignment, so a rejected value keeps the old collection
                // and raises no event.
                value.RequiresAllNotNull(nameof(value));
                var oldValue = _selectClauses;
                _selectClauses = value;
                // The event is raised only when the contents differ, compared in order. Replacing
                // [A, B] with a new collection holding [A, B] raises nothing, while [B, A] does
                // raise the event. A null old value always raises it.
                if (oldValue is null || !_selectClauses.SequenceEqual(oldValue))
                {
                    OnPropertyChanged(nameof(SelectClauses));
                }
            }
        }
		#endregion

		#region Public properties

        /// <summary>
        /// Gets or sets the <see cref="WhereClause"/>.
        /// </summary>
		/// <seealso cref="DefaultWhereClause"/>
        [DataMember]
        [DefaultValue(DefaultWhereClause)]
        [Description("The criteria limiting the Notifications.")]
        [DisplayName("Where Clause")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public UAContentFilterElement WhereClause { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private UAAttributeFieldCollection _selectClauses;

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to the current parameter set.
        /// </summary>
        /// <param name="obj">The object to compare with the current parameter set.</param>
        /// <returns>True if the specified object is equal to the current parameter set; false otherwise.</returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null or any other type gives false.
            var filter1 = obj as UAEventFilter;
            if (filter1 is null)
            {
                return false;
            }
            return Equals(filter1);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAEventFilter"/> is equal to the current instance.
        /// </summary>
        /// <param name="other">The other object to compare with the current instance.</param>
        [ThrowsNothing]
        public bool Equals([CanBeNull] UAEventFilter other)
        {
            if (other is null)
            {
                return false;
            }

            // SequenceEqual is order-sensitive, so [A, B] and [B, A] are unequal. Null where
            // clauses on both sides count as equal.
            return other.SelectClauses.SequenceEqual(SelectClauses) && other.WhereClause == WhereClause;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The element hash and the where-clause hash are combined, and a null where clause
            // adds 0. Filters that Equals treats as equal must keep producing the same value here.
            return SelectClauses.HashCodeOfElements() ^ (WhereClause?.GetHashCode() ?? 0) ^ 0;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [ThrowsNothing]
        public override string ToString()
        {
            // Current culture is used, so the text can vary by locale. It is for display only and
            // is not parsed back.
            string selectClausesDisplayString = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} Select clauses", SelectClauses.Count);
            // IsCyclic is tested first, so TotalElements is read only for a where clause that is
            // not cyclic. A cyclic one is shown without a count.
            string whereClauseDisplayString = WhereClause is null ? "no Where clause"
                : WhereClause.IsCyclic ? "cyclic Where clause"
                : string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} elements in Where clause", WhereClause.TotalElements);

            return $"({selectClausesDisplayString}, {whereClauseDisplayString})";
        }

        /// <summary>
        /// Creates a copy of this parameter object.
        /// </summary>
        /// <returns>
        /// A copy of this parameter object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
	        // This copy is deep: both the fields and the where clause are new objects.
	        return DeepClone();
        }

        /// <summary>
        /// Implements the <see cref="System.Runtime.Serialization.ISerializable" /> interface
        /// and returns the data needed to serialize
        /// the current instance.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));
            // The base data is added first. The key names here must match those the
            // deserialization constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("WhereClause", WhereClause);
			info.AddValue("SelectClauses", SelectClauses);
        }

        #endregion

        #region Explicit IUAEventFilter

		/// <summary>
		/// A content of the structure, visualized for user.
		/// </summary>
		[ThrowsNothing]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAEventFilter.DisplayString
		{
			get
			{
				// This shows the same text as ToString, for example "(2 Select clauses, no Where
				// clause)".
				return ToString();
			}
		}

        /// <summary>
        /// Name of the standard set, or "" for a custom set.
        /// </summary>
        [IgnoreDataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEventFilter.StandardName
        {
            [ThrowsNothing]
            get
            {
                // This forwards to the base implementation, which owns the value and its
                // validation.
                return ((BaseLib.ComTypes._Parameters)this).StandardName;
            }
            [Throws(typeof(ArgumentException))]
            set
            {
	            ((BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

		/// <summary>
		/// Gets or sets the collection of attribute fields to return with each Event in a Notification.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="value"/> is <see langword="null"/> reference.
		/// </exception>
		/// <seealso cref="DefaultSelectClauses"/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Description("Collection of the attribute fields to return with each Event in a Notification.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		UAAttributeFieldCollection _UAEventFilter.SelectClauses
		{
			[ThrowsNothing]
			get
			{
				return SelectClauses;
			}
			[Throws(typeof(ArgumentNullException))]
            set
			{
                // The check is repeated here so a COM caller gets the exception before the public
                // setter runs.
                value.RequiresAllNotNull(nameof(value));
				SelectClauses = value;
			}
		}

		/// <summary>
		/// Gets the type of the current instance.
		/// </summary>
		Type _UAEventFilter.GetType()
		{
			return base.GetType();
		}

		#endregion

		#region Public events

		/// <summary>
		/// Occurs when the value of a property changes.
		/// </summary>
		[field: NonSerialized]
		[Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

        #region Protected overridable operations

		/// <summary>
		/// When overridden in derived class, deserializes the current object from the XML element
		/// that the specified <paramref name="reader"/> is placed on
		/// (<see cref="System.Xml.XmlReader.NodeType"/> is <see cref="System.Xml.XmlNodeType.Element"/>),
		/// including the elements of all descendant nodes.
		/// </summary>
		/// <param name="reader">
		/// An <see cref="System.Xml.XmlReader"/> positioned on an element start tag.
		/// </param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(System.Xml.XmlException))]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The base reads its part first. After that, SelectClauses must come before
            // WhereClause, the same order WriteXmlElement uses.
            base.ReadXmlElement(reader);
            if (reader.IsStartElement("SelectClauses", XmlNs))
            {
                SelectClauses = reader.DeserializeNotNull<UAAttributeFieldCollection>("SelectClauses", XmlNs);
            }
            else
            {
                // A missing element means an empty collection, matching WriteXmlElement, which
                // omits an empty one. Clear works in place and bypasses the setter, so no
                // PropertyChanged is raised, and any other holder of this collection sees it
                // emptied.
                SelectClauses.Clear();
            }
            WhereClause = reader.DeserializeIfPresent<UAContentFilterElement>("WhereClause", XmlNs);
        }

		/// <summary>
		/// When overridden in a derived class, serializes the current object to the XML element
        /// that the specified <paramref name="writer"/> is placed on
        /// (<see cref="System.Xml.XmlWriter.WriteState"/> is <see cref="System.Xml.WriteState.Element"/>),
        /// together with elements of all descendant nodes.
		/// </summary>
		/// <param name="writer">
        /// An <see cref="System.Xml.XmlWriter"/> positioned within an element, before writing the attributes.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // An empty collection is not written. The reader restores it as empty by clearing.
            if (ShouldSerializeSelectClauses())
            {
                writer.Serialize("SelectClauses", XmlNs, SelectClauses);
            }
            // A null where clause is not written, and DeserializeIfPresent reads its absence back
            // as null.
            writer.SerializeIfNotNull("WhereClause", XmlNs, WhereClause);
        }

		[NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string XmlNs
		{
			[ThrowsNothing]
			get
			{
				// The namespace comes from the data contract of UAEventFilter, so the reader and
				// writer use the same one.
				return ObjectUtilities.DataContractStaticNamespace<UAEventFilter>(this);
			}
		}

		#endregion

        #region Private methods

        /// <summary>
        /// Clones the current instance, deep way.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAEventFilter DeepClone()
        {
            return new UAEventFilter(this);
        }

        /// <summary>
        /// This method is invoked immediately after the deserialization has taken place.
        /// </summary>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> for the serialization operation.
        /// </param>
		[OnDeserialized]
		[ThrowsNothing]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The deserialization constructor never sets this flag, so it is set here once
            // deserialization has finished.
            _constructed = true;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        [ThrowsNothing]
        private void OnPropertyChanged([NotNull] string propertyName)
        {
            // The event is null when there are no handlers, and then nothing is invoked.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Resets the value of the related property to the default.
        /// </summary>
        [ThrowsNothing]
        private void ResetSelectClauses()
        {
            // This assigns a new empty collection rather than clearing the current one, so other
            // holders of the old collection keep their items. PropertyChanged is raised only if
            // the old collection was non-empty.
            SelectClauses = DefaultSelectClauses;
        }

        /// <summary>
        /// Determines whether the value of the related property should be persisted.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeSelectClauses()
        {
            // This decides whether WriteXmlElement writes the element, and so ties into the
            // clear-on-missing rule in ReadXmlElement.
            return SelectClauses.Count != 0;
        }

        #endregion
    }
}
