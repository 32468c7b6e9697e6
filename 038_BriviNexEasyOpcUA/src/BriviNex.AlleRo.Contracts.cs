#pragma warning disable 1591

using System;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Xml;

#region Components

#pragma warning disable 1591

#pragma warning restore 1591

namespace BriviNex.EasyOpc.UA
{

    #region (U4) public sealed class UAEventFilter

    /// <summary>
    ///     Event filter, defining the conditions under which an event notification should be
    ///     reported.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(global::BriviNex.EasyOpc.UA.ComTypes._UAEventFilter))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.ComponentModel.Description("Defines the conditions under which an event notification should be reported.")]
    [global::BriviNex.BaseLib.Annotations.DesignableAttribute]
    [global::System.Runtime.InteropServices.Guid("BEF1C056-D153-4049-B3D5-2FD57E3049EC")]
    [global::BriviNex.BaseLib.Testing.InstancesAttribute("BriviNex.EasyOpcFactory.UA.UAEventFilterInstances, BriviNex.EasyOpcFactory, Ve" +
        "rsion=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.InstancesAttribute(typeof(global::BriviNex.EasyOpc.UA.UAEventFilter))]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version" +
        "=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public sealed partial class UAEventFilter : global::BriviNex.BaseLib.Parameters, global::BriviNex.EasyOpc.UA.ComTypes._UAEventFilter, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        ///     The default value of <see cref="WhereClause" />.
        /// </summary>
        public const global::BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement DefaultWhereClause = default(global::BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement);

        /// <summary>
        ///     Initializes a new instance of the <see cref="UAEventFilter">EasyOPC UA Client
        ///     event filter</see> class.
        /// </summary>
        public UAEventFilter()
                : this(null, UAEventFilter.DefaultSelectClauses)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="UAEventFilter">EasyOPC UA Client
        ///     event filter</see> class.
        /// </summary>
        /// <param name="eventFilter">
        ///     Event filter to take values of all fields from. Must not be
        ///     <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAEventFilter([global::JetBrains.Annotations.NotNullAttribute] UAEventFilter eventFilter)
                : this(eventFilter.WhereClause == null ? null : new global::BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement(eventFilter.WhereClause), new UAAttributeFieldCollection(eventFilter.SelectClauses.Select(field => new UAAttributeField(field)).ToList()))
        {
            // This check runs only after the this(...) initializer has evaluated its arguments,
            // and those arguments already read eventFilter.WhereClause and
            // eventFilter.SelectClauses. The copy takes a new UAContentFilterElement and a new
            // UAAttributeField for each select field, so the new filter shares no clause objects
            // with the source.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventFilter, "eventFilter");
        }

        /// <summary>
        ///     Initializes a new instance of the class from serialization data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAEventFilter([global::JetBrains.Annotations.NotNullAttribute] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        ///     Default value of the class.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        public static global::BriviNex.EasyOpc.UA.UAEventFilter Default
        {
            get
            {
                // The contract promises a non-null default filter to callers.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.UAEventFilter>();
                global::BriviNex.EasyOpc.UA.UAEventFilter result = default(global::BriviNex.EasyOpc.UA.UAEventFilter);
                return result;
            }
        }

        /// <summary>
        ///     The default value of <see cref="SelectClauses" />.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        public static global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection DefaultSelectClauses
        {
            get
            {
                // The contract promises that the default select collection is never null. Both the
                // public constructor and ResetSelectClauses rely on this value.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection>();
                global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection result = default(global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection);
                return result;
            }
        }

        /// <summary>
        ///     Compares two instances of the class for equality.
        /// </summary>
        /// <param name="eventFilter1">The first instance to compare.</param>
        /// <param name="eventFilter2">The second instance to compare.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public static bool operator ==([global::JetBrains.Annotations.CanBeNullAttribute] UAEventFilter eventFilter1, [global::JetBrains.Annotations.CanBeNullAttribute] UAEventFilter eventFilter2)
        {
            // A reference match covers both the same instance and both operands being null. In
            // either case the result is true without comparing any clauses.
            if (Object.ReferenceEquals(eventFilter1, eventFilter2))
            {
                return true;
            }
            // The casts to object make these null tests compare references instead of calling this
            // operator again, which would recurse without end. Two nulls never reach this point,
            // because the reference test above has already returned true for them.
            if ((object)eventFilter1 == null || (object)eventFilter2 == null)
            {
                return false;
            }
            return eventFilter1.Equals(eventFilter2);
        }

        /// <summary>
        ///     Compares two instances of the class for inequality.
        /// </summary>
        /// <param name="eventFilter1">The first instance to compare.</param>
        /// <param name="eventFilter2">The second instance to compare.</param>
        /// <returns>True if not equal, false otherwise.</returns>
        public static bool operator !=([global::JetBrains.Annotations.CanBeNullAttribute] UAEventFilter eventFilter1, [global::JetBrains.Annotations.CanBeNullAttribute] UAEventFilter eventFilter2)
        {
            // Inequality is defined as the negation of the == operator, so the two operators can
            // never disagree.
            return !(eventFilter1 == eventFilter2);
        }

        /// <summary>
        ///     Provides an implicit conversion from a collection of attribute fields to a select
        ///     filter.
        /// </summary>
        /// <param name="selectClauses">The collection, or <c>null</c> (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>Result.</returns>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        public static implicit operator UAEventFilter([global::JetBrains.Annotations.CanBeNullAttribute] UAAttributeFieldCollection selectClauses)
        {
            return FromUAAttributeFieldCollection(selectClauses);
        }

        /// <summary>
        ///     Method equivalent to the implicit conversion from a collection of attribute fields
        ///     to a select filter. Useful in COM scenarios.
        /// </summary>
        /// <param name="selectClauses">The collection, or <c>null</c> (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>Result.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [global::JetBrains.Annotations.CanBeNullAttribute]
        public static global::BriviNex.EasyOpc.UA.UAEventFilter FromUAAttributeFieldCollection([global::JetBrains.Annotations.CanBeNullAttribute] UAAttributeFieldCollection selectClauses)
        {
            // A null collection gives a null filter instead of throwing, so an implicit conversion
            // from a null collection yields null.
            return (null != selectClauses) ? new global::BriviNex.EasyOpc.UA.UAEventFilter(selectClauses) : null;
        }

        /// <summary>
        ///     Collection of the attribute fields to return with each Event in a Notification.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///     Value is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        ///
        [global::System.Runtime.Serialization.DataMember]
        [global::System.ComponentModel.Description("Collection of the attribute fields to return with each Event in a Notification.")]
        [global::BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(global::System.ArgumentNullException))]
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection SelectClauses
        {
            get
            {
                // The getter's contract is non-null, so Equals, GetHashCode, ToString and
                // ShouldSerializeSelectClauses dereference SelectClauses without a null check.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection>();
                global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection result = default(global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection);
                return result;
            }
            // Assigning null is rejected with ArgumentNullException. Use an empty collection
            // instead.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        ///     The criteria limiting the Notifications.
        /// </summary>
        ///
        [global::System.Runtime.Serialization.DataMember]
        [global::System.ComponentModel.Description("The criteria limiting the Notifications.")]
        [global::System.ComponentModel.DefaultValue((string)null)]
        [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
        [global::BriviNex.BaseLib.Testing.ValidValueAttribute(null)]
        [global::BriviNex.BaseLib.Testing.ValidValuesAttribute("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.Ea" +
            "syOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb4" +
            "09")]
        public global::BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement WhereClause { get; set; }

        /// <summary>
        ///     Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///     <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as UAEventFilter;
            if (other == null)
            {
                return false;
            }
            return Equals(other);
        }

        /// <summary>
        ///     Tests equality of two instances of the class.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>True if equal, false otherwise.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([global::JetBrains.Annotations.CanBeNullAttribute] UAEventFilter other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            // SequenceEqual makes the comparison order-sensitive. Two filters that select the same
            // fields in a different order are not equal.
            if (!other.SelectClauses.SequenceEqual(SelectClauses)) return false;
            // WhereClause is compared with its own != operator, so two null where clauses count as
            // equal here.
            if (other.WhereClause != WhereClause) return false;
            return true;
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="System.Object" />.</returns>
        public override int GetHashCode()
        {
            // The parts are combined with XOR, starting from zero. Equal filters produce equal
            // parts, so they always hash alike. A null where clause contributes 0, which leaves
            // the select-clause hash unchanged.
            int hashResult = 0;
            hashResult ^= SelectClauses.HashCodeOfElements();
            hashResult ^= (WhereClause == null) ? 0 : WhereClause.GetHashCode();
            return hashResult;
        }

        /// <summary>
        ///     Converts the class to string representation.
        /// </summary>
        /// <returns>String representation.</returns>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        public override string ToString()
        {
            // Example: with 3 select clauses and no where clause, ToString returns "(3 Select
            // clauses, no Where clause)".
            string first = String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} Select clauses", SelectClauses.Count);
            // IsCyclic is tested before TotalElements, so the element count is read only for a
            // where clause that is not cyclic.
            string second = (WhereClause == null) ? "no Where clause" : ((WhereClause.IsCyclic) ? "cyclic Where clause" : String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} elements in Where clause", WhereClause.TotalElements));
            // Both parts are already formatted with the current culture, so this outer format only
            // joins them inside the parentheses.
            return String.Format("({0}, {1})", first, second);
        }

        /// <summary>
        ///     Creates a deep copy of the object.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public override Object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        ///     Gets object data for serialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <i>info</i> is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [global::System.Security.SecurityCritical]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // The info argument must not be null. The base class data is written first, and then
            // this class adds its two values.
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // The key names "WhereClause" and "SelectClauses" are the names the serialization data
            // is stored under. Renaming either key changes the stored format.
            info.AddValue("WhereClause", WhereClause);
            info.AddValue("SelectClauses", SelectClauses);
        }

        /// <summary>
        ///     Converts the class to string representation.
        /// </summary>
        /// <returns>String representation.</returns>
        string global::BriviNex.EasyOpc.UA.ComTypes._UAEventFilter.DisplayString { get { return ToString(); } }

        /// <summary>
        ///     The name of the instance.
        /// </summary>
        /// <remarks>
        ///     Standard properties may be useful when used as items of standard collections.
        /// </remarks>
        ///
        /// <value>
        ///     This property can have the value <c>null</c> (<c>Nothing</c> in Visual Basic), which is
        ///     semantically equivalent to an empty string ("").
        /// </value>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        string global::BriviNex.EasyOpc.UA.ComTypes._UAEventFilter.StandardName { get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); string result = default(string); return result; } set { ((global::BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; } }

        /// <summary>
        ///     Collection of the attribute fields to return with each Event in a Notification.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///     Value is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        ///
        [global::System.ComponentModel.Description("Collection of the attribute fields to return with each Event in a Notification.")]
        [global::BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
        global::BriviNex.EasyOpc.UA.ComTypes._UAAttributeFieldCollection global::BriviNex.EasyOpc.UA.ComTypes._UAEventFilter.SelectClauses { get { return SelectClauses; } set { SelectClauses = (UAAttributeFieldCollection)value; } }

        /// <summary>
        ///     See <see cref="System.ComponentModel.INotifyPropertyChanged.PropertyChanged" />.
        /// </summary>
        [field: global::System.NonSerialized]
        [global::System.ComponentModel.Browsable(false)]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Initializes the instance from the current element of an XML reader.
        /// </summary>
        /// <param name="reader">XML reader.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(global::System.Xml.XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing SelectClauses element means an empty collection. This matches
            // WriteXmlElement, which omits the element when the collection is empty.
            if (reader.IsStartElement("SelectClauses", XmlNs))
            {
                SelectClauses = reader.DeserializeNotNull<UAAttributeFieldCollection>("SelectClauses", XmlNs);
            }
            else
            {
                // The existing collection is cleared rather than kept, so a reused instance does
                // not carry over select clauses from before the read.
                SelectClauses.Clear();
            }
            // A missing WhereClause element leaves the property null. This mirrors the writer,
            // which skips a null where clause.
            WhereClause = reader.DeserializeIfPresent<global::BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement>("WhereClause", XmlNs);
        }

        /// <summary>
        ///     Writes the instance to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(global::System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // An empty select collection is not written, and the reader turns the missing element
            // back into an empty collection.
            if (ShouldSerializeSelectClauses())
            {
                writer.Serialize("SelectClauses", XmlNs, SelectClauses);
            }
            // The null where clause is not written, and it reads back as null.
            writer.SerializeIfNotNull("WhereClause", XmlNs, WhereClause);
        }

        /// <summary>
        ///     XML namespace for both serialization and deserialization.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        private string XmlNs
        {
            get
            {
                // The namespace is passed to every IsStartElement, Deserialize and Serialize call,
                // so it must stay non-null and must be the same for reading and writing.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                string result = default(string);
                return result;
            }
        }

        /// <summary>
        ///     Performs deep cloning.
        /// </summary>
        /// <returns>Result.</returns>
        [global::JetBrains.Annotations.NotNullAttribute]
        private global::BriviNex.EasyOpc.UA.UAEventFilter DeepClone()
        {
            // The contract promises that Clone never returns null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.UAEventFilter>();
            global::BriviNex.EasyOpc.UA.UAEventFilter result = default(global::BriviNex.EasyOpc.UA.UAEventFilter);
            return result;
        }

        /// <summary>
        ///     Called when deserialized, sets the deserialized constructed flag.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        [global::System.Runtime.Serialization.OnDeserialized]
        private void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // The flag is set after deserialization as well, so an instance built from serialized
            // data is marked as constructed, just like one made by a public constructor.
            _constructed = true;
        }

        /// <summary>
        ///     Called right after a property value has been changed.
        /// </summary>
        /// <param name="propertyName">Name of the property whose value was changed.</param>
        private void OnPropertyChanged([global::JetBrains.Annotations.NotNullAttribute] string propertyName)
        {
            // A null property name is rejected.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(propertyName, "propertyName");
        }

        /// <summary>
        ///     Supports serialization infrastructure.
        /// </summary>
        private void ResetSelectClauses()
        {
            // By the System.ComponentModel naming convention, Reset<Property> and
            // ShouldSerialize<Property> are found by name by designers and serializers. Renaming
            // either method breaks that link.
            SelectClauses = DefaultSelectClauses;
        }

        /// <summary>
        ///     Determines whether the specified property should be serialized.
        /// </summary>
        /// <returns>True if to be serialized, false otherwise.</returns>
        private bool ShouldSerializeSelectClauses()
        {
            // Only a non-empty collection counts as a value worth serializing. Zero items is
            // treated as the default.
            return SelectClauses.Count != 0;
        }

        /// <summary>
        ///     Gets type information about the class.
        /// </summary>
        /// <returns></returns>
        System.Type global::BriviNex.EasyOpc.UA.ComTypes._UAEventFilter.GetType()
        {
            // This explicit COM member returns the runtime type of the instance, so COM callers
            // see UAEventFilter.
            return base.GetType();
        }

        /// <summary>
        ///     Holds a flag indicating whether the instance is already constructed.
        /// </summary>
        private bool _constructed;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::JetBrains.Annotations.NotNullAttribute]
        private global::BriviNex.EasyOpc.UA.UAAttributeFieldCollection _selectClauses;
    }

    #endregion

}

#endregion

#region Components

#pragma warning disable 1591

#pragma warning restore 1591

namespace BriviNex.EasyOpc.UA
{

    #region (02B4) class EasyUAClientEnqueuingContract

    /// <summary>
    ///     Specifies the high-level API used for internal notification pulling queues.
    /// </summary>
    [global::System.Diagnostics.Contracts.ContractClassForAttribute(typeof(global::BriviNex.EasyOpc.UA.IEasyUAClientEnqueuing))]
    internal abstract class EasyUAClientEnqueuingContract : global::BriviNex.EasyOpc.UA.IEasyUAClientEnqueuing
    {

        /// <summary>
        ///     The pull queue capacity for data change notifications.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Value is less than zero.
        /// </exception>
        public int PullDataChangeNotificationQueueCapacity
        {
            // With Code Contracts, this class's bodies are not executed as members. Only the
            // Requires and Ensures calls are woven into implementers of the interface. Zero is an
            // accepted capacity, and any negative value throws ArgumentOutOfRangeException.
            set { global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentOutOfRangeException>(value >= 0); }
        }

        /// <summary>
        ///     The pull queue capacity for event notifications.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Value is less than zero.
        /// </exception>
        public int PullEventNotificationQueueCapacity
        {
            // Same rule as for data changes: zero or greater is accepted, and a negative value
            // throws ArgumentOutOfRangeException.
            set { global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentOutOfRangeException>(value >= 0); }
        }

        /// <summary>
        ///     The pull queue capacity for server condition changed notifications.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Value is less than zero.
        /// </exception>
        public int PullServerConditionChangedQueueCapacity
        {
            // Same rule again: zero or greater is accepted, and a negative value throws
            // ArgumentOutOfRangeException.
            set { global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentOutOfRangeException>(value >= 0); }
        }

        /// <summary>
        ///     Contracts used by interface <see cref="IEasyUAClientEnqueuing" />.
        /// </summary>
        protected EasyUAClientEnqueuingContract()
            : base()
        {
        }
    }

    #endregion

}

#endregion

#region Components

#pragma warning disable 1591

#pragma warning restore 1591

namespace BriviNex.EasyOpc.UA
{

    #region (0A28) class EasyUAClientSettingsContract

    /// <summary>
    ///     Configures, among other things, which mode of interaction with the OPC server should
    ///     be used.
    /// </summary>
    [global::System.Diagnostics.Contracts.ContractClassForAttribute(typeof(global::BriviNex.EasyOpc.UA.IEasyUAClientSettings))]
    internal abstract class EasyUAClientSettingsContract : global::BriviNex.EasyOpc.UA.IEasyUAClientSettings
    {

        /// <summary>
        ///     Settings of the EasyOPC UA Engine instance of this client.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///     Value is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public global::BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters InstanceParameters
        {
            // The getter contract promises a non-null result. The default value returned here
            // exists only to satisfy the compiler and is never seen by callers.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters>(); global::BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters result = default(global::BriviNex.EasyOpc.UA.Engine.EasyUAInstanceParameters); return result; }
            // Assigning null to InstanceParameters throws ArgumentNullException, and the getter is
            // promised never to return null.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        ///     Determines whether an isolated EasyOPC UA Engine instance should be used.
        /// </summary>
        public bool Isolated { get; set; }

        /// <summary>
        ///     Settings to be used in case that <see cref="Isolated" /> evaluates to <c>true</c>.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///     Value is <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public global::BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters IsolatedParameters
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters>(); global::BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters result = default(global::BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters); return result; }
            // IsolatedParameters must be non-null even when Isolated is false, because the getter
            // contract promises a value in every case.
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        ///     Contracts used by interface <see cref="IEasyUAClientSettings" />.
        /// </summary>
        protected EasyUAClientSettingsContract()
            : base()
        {
        }
    }

    #endregion

}

#endregion

#region Components

#pragma warning disable 1591

#pragma warning restore 1591

namespace BriviNex.EasyOpc.UA
{

    #region (094F) class IEasyUAClientContract

    /// <summary>
    ///     API of the EasyOPC UA Client component.
    /// </summary>
    [global::System.Diagnostics.Contracts.ContractClassForAttribute(typeof(global::BriviNex.EasyOpc.UA.IEasyUAClient))]
    internal abstract class IEasyUAClientContract : global::BriviNex.EasyOpc.UA.IEasyUAClient, global::System.IServiceProvider
    {

        /// <summary>
        ///     Retrieves the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">
        ///     An object that specifies the type of service object to get. Must not be
        ///     <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </param>
        /// <returns>A service object of type serviceType, or <c>null</c> (<c>Nothing</c> in Visual Basic) if there is no service object of type serviceType.</returns>
        public abstract object GetService(global::System.Type serviceType);

        /// <summary>
        ///     Returns the monitored item arguments for the specified handle of a monitored item.
        /// </summary>
        /// <param name="handle">Convenience handle of the monitored item to get the arguments for.</param>
        /// <returns>Result.</returns>
        /// <remarks>
        ///     This method should not be used for large number of items. See the information in the
        ///     Remarks section of the method <see cref="IEasyUAClient.GetMonitoredItemArgumentsDictionary()" />

        ///     for details.
        /// </remarks>
        ///
        public global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            // Any handle value is accepted by the contract, but the result is promised to be
            // non-null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments>();
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments);
            return result;
        }

        /// <summary>
        ///     Returns a dictionary of monitored items, creating new entries as necessary.
        /// </summary>
        /// <returns>Result.</returns>
        /// <remarks>
        ///     <para>
        ///         This method accesses an internal dictionary. It is therefore faster than looping
        ///         through all monitored items and retrieving the arguments for each one of them
        ///         separately. In addition to that, it
        ///         will create new entries as necessary and possible.
        ///     </para>
        ///     <para>
        ///         However, care must be taken while using the dictionary. Consider the following
        ///         important notes:
        ///     </para>
        ///     <list type="bullet">
        ///         <item>
        ///             It is only guaranteed that the keys (convenience handles) of the dictionary
        ///             contain handles of active monitored items, not that the values are up to date.
        ///         </item>
        ///         <item>
        ///             New entries are only created if a monitoring item with such handle exists.
        ///         </item>
        ///         <item><see cref="GetMonitoredItemArgumentsDictionary" /> is the only method that should be used to retrieve the monitored item handles together with their arguments.</item>
        ///     </list>
        /// </remarks>
        ///
        public global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            // The dictionary is promised to be non-null. It may be empty when there are no
            // monitored items.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary>();
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary);
            return result;
        }

        /// <summary>
        ///     Synchronously pulls data change (monitored item) notifications from a queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        ///     Determines how many milliseconds to wait when there is no notification in the queue.
        ///     Legal values are zero, positive numbers, or <see cref="System.Threading.Timeout.Infinite" /> (-1)
        ///     for infinite wait.
        /// </param>
        /// <returns>
        ///     Event arguments, or <c>null</c> (<c>Nothing</c> in Visual Basic) if a timeout has expired.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        ///     Parameter is not a legal timeout value.
        /// </exception>
        ///
        public global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
        {
            // Valid timeouts are zero, a positive number, or -1 for an infinite wait. Any other
            // value, for example -2, throws ArgumentException. Zero returns at once, and a null
            // result means the timeout expired.
            global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs);
            return result;
        }

        /// <summary>
        ///     Synchronously pulls event notifications from a queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        ///     Determines how many milliseconds to wait when there is no notification in the queue.
        ///     Legal values are zero, positive numbers, or <see cref="System.Threading.Timeout.Infinite" /> (-1)
        ///     for infinite wait.
        /// </param>
        /// <returns>
        ///     Event arguments, or <c>null</c> (<c>Nothing</c> in Visual Basic) if a timeout has expired.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        ///     Parameter is not a legal timeout value.
        /// </exception>
        ///
        public global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
        {
            // Uses the same timeout rule as PullDataChangeNotification: zero, positive, or -1 is
            // accepted, and anything else throws ArgumentException.
            global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs);
            return result;
        }

        /// <summary>
        ///     Synchronously pulls server condition changed notifications from a queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        ///     Determines how many milliseconds to wait when there is no notification in the queue.
        ///     Legal values are zero, positive numbers, or <see cref="System.Threading.Timeout.Infinite" /> (-1)
        ///     for infinite wait.
        /// </param>
        /// <returns>
        ///     Event arguments, or <c>null</c> (<c>Nothing</c> in Visual Basic) if a timeout has expired.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        ///     Parameter is not a legal timeout value.
        /// </exception>
        ///
        public global::BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
        {
            // Uses the same timeout rule again. A null result means no notification arrived before
            // the timeout.
            global::System.Diagnostics.Contracts.Contract.Requires<global::System.ArgumentException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            global::BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs result = default(global::BriviNex.EasyOpc.UA.OperationModel.EasyUAServerConditionChangedEventArgs);
            return result;
        }

        /// <summary>
        ///     Unsubscribes multiple monitored items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        ///     Collection of convenience handles of the monitored items to unsubscribe. Must not be
        ///     <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </param>
        /// <remarks>
        ///     The unsubscription operations may be aggregated and issued to the server in bulk
        ///     (depending on context, service organization, and other factors), which will reduce
        ///     the networking overhead and increase the speed for large number of monitored items.
        /// </remarks>
        ///
        public void UnsubscribeMultipleMonitoredItems(global::System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
        {
            // The handle collection must not be null. The contract places no rule on an empty
            // collection or on duplicate handles.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(handlesToUnsubscribe, "handlesToUnsubscribe");
        }

        /// <summary>
        ///     This event is fired when something changes in regard to a monitored item.
        /// </summary>
        public event global::BriviNex.EasyOpc.UA.EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;

        /// <summary>
        ///     This event is fired when data change (monitored item) notification is received from
        ///     a UA server.
        /// </summary>
        public event global::BriviNex.EasyOpc.UA.EasyUADataChangeNotificationEventHandler DataChangeNotification;

        /// <summary>
        ///     This event is fired when an event notification is received from a UA server.
        /// </summary>
        public event global::BriviNex.EasyOpc.UA.EasyUAEventNotificationEventHandler EventNotification;

        /// <summary>
        ///     This event is fired when a server condition changed notification is received from a
        ///     UA server.
        /// </summary>
        public event global::BriviNex.EasyOpc.UA.EasyUAServerConditionChangedEventHandler ServerConditionChanged;

        /// <summary>
        ///     Contracts used by the interface <see cref="IEasyUAClient" />.
        /// </summary>
        protected IEasyUAClientContract()
            : base()
        {
        }
    }

    #endregion

}

#endregion

#pragma warning restore 1591
