using System;
using System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using GuidConverter = System.ComponentModel.GuidConverter;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents a published dataset element in the PubSub configuration.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAPublishedDataSetElement))]
    [ComVisible(true)]
    [Description("Represents a published dataset element in the PubSub configuration.")]
    [Designable]
    [DisplayName("OPC UA Published DataSet Element")]
    [Guid("798F6976-C03A-46F9-A0C6-4E7F50FA6B4B")]
    public class UAPublishedDataSetElement : Info, _UAPublishedDataSetElement
    {
        /// <summary>
        /// Constructs the object.
        /// </summary>
        public UAPublishedDataSetElement()
        {
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        public UAPublishedDataSetElement([NotNull] string name)
        {
            // A null name is rejected here, so the field keeps its never-null rule from the start.
            Always.RequiresNotNull(name, "name");

            _name = name;
        }

        /// <summary>
        /// Constructs the object by copying its values from another instance.
        /// </summary>
        /// <param name="publishedDataSetElement">
        /// The published dataset element to copy from.
        /// </param>
        public UAPublishedDataSetElement([NotNull] UAPublishedDataSetElement publishedDataSetElement)
            : base(Always.PassThroughNonNull(publishedDataSetElement, "publishedDataSetElement"))
        {
            // Each reference member is rebuilt through its own copy constructor so the clone
            // shares no mutable state with the source; assigning the references directly would let
            // edits to one object show up in the other.
            _configurationVersion = new UAConfigurationVersion(publishedDataSetElement.ConfigurationVersion);
            // A Guid is a value type, so plain assignment already gives an independent copy.
            DataSetClassId = publishedDataSetElement.DataSetClassId;
            // The extension fields are copied into a new dictionary so adding or removing entries
            // on the copy leaves the source untouched.
            _extensionFieldValueDictionary = new UAKeyValueDictionary(publishedDataSetElement.ExtensionFieldValueDictionary);
            _name = publishedDataSetElement.Name;
            // Metadata is copied rather than shared, for the same reason as the configuration
            // version.
            _dataSetMetaData = new UADataSetMetaData(publishedDataSetElement.DataSetMetaData);
        }

        /// <summary>
        /// The configuration version for the current configuration of the dataset.
        /// </summary>
        [DataAnnotations.Display(AutoGenerateField = true, Order = 2, ShortName = "Configuration Version")]
        [Description("The configuration version for the current configuration of the dataset.")]
        [DisplayName("Configuration Version")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        public UAConfigurationVersion ConfigurationVersion
        {
            get => _configurationVersion;
            // Null is rejected because equality, hashing and display all dereference this field
            // without checking.
            set => _configurationVersion = Always.PassThroughNonNull(value, "value");
        }

        /// <summary>
        /// The globally unique identifier of the class of the dataset.
        /// </summary>
        /// <value>
        /// Defaults to <see cref="Guid.Empty" />.
        /// </value>
        /// <include file="PublicApiDoc.xml" path="doc/dataMember[@name='NoEffectIfNull']/*" />
        [DataAnnotations.Display(AutoGenerateField = true, Order = 4, ShortName = "Dataset Class Id")]
        [Description("The globally unique identifier of the class of the dataset.")]
        [DisplayName("Dataset Class Id")]
        [PropertyBehavior]
        [TypeConverter(typeof(GuidConverter))]
        public Guid DataSetClassId { get; set; }

        /// <summary>
        /// The globally unique identifier of the class of the dataset, expressed as a string.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/mustNotContainNull/*" />
        [System.Xml.Serialization.XmlIgnore]
        [Category("General")]
        [DefaultValue("00000000-0000-0000-0000-000000000000")]
        [Description("The globally unique identifier of the class of the dataset, expressed as a string.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DataAnnotations.Display(AutoGenerateField = false, Order = 5, ShortName = "Dataset Class Id String")]
        [DisplayName("Dataset Class Id String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("{00000000-0000-0000-0000-000000000000}")]
        public string DataSetClassIdString
        {
            [Pure]
            get => DataSetClassId.ToString();
            // Guid.Parse accepts the usual text forms, with or without braces, so
            // "{00000000-0000-0000-0000-000000000000}" and the bare form both give Guid.Empty;
            // text that does not parse throws instead of leaving the old value.
            set => DataSetClassId = Guid.Parse(Always.PassThroughNonNull(value, "value"));
        }

        /// <summary>
        /// Describes the content and semantic of a dataset.
        /// </summary>
        [DataAnnotations.Display(AutoGenerateField = true, Order = 6, ShortName = "Dataset Metadata")]
        [Description("Describes the content and semantic of a dataset.")]
        [DisplayName("Dataset Metadata")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        public UADataSetMetaData DataSetMetaData
        {
            get => _dataSetMetaData;
            // Null is rejected because ToString and Equals call into the metadata without a null
            // check.
            set => _dataSetMetaData = Always.PassThroughNonNull(value, "value");
        }

        /// <summary>
        /// Determines whether data set class Id is provided with the published dataset.
        /// </summary>
        [DataAnnotations.Display(AutoGenerateField = false, Order = 3, ShortName = "Has Dataset Class Id")]
        [Description("Determines whether data set class Id is provided with the published dataset.")]
        [DefaultValue(false)]
        [DisplayName("Has Dataset Class Id")]
        public bool HasDataSetClassId => !DataSetClassId.IsEmpty();

        /// <summary>
        /// Allows the configuration of fields with values to be included in the dataset when the existing address space of the
        /// publisher does not provide the necessary information.
        /// </summary>
        [DataAnnotations.Display(AutoGenerateField = false, Order = 7, ShortName = "Extension Field Value Dictionary")]
        [Description("Allows the configuration of fields with values to be included in the dataset when the existing address space of the publisher does not provide the necessary information.")]
        [DisplayName("Extension Field Value Dictionary")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior]
        public UAKeyValueDictionary ExtensionFieldValueDictionary
        {
            get => _extensionFieldValueDictionary;
            // Null is rejected because ExtensionFieldCount, Equals and the reset method all use
            // the dictionary directly.
            set => _extensionFieldValueDictionary = Always.PassThroughNonNull(value, "value");
        }

        /// <summary>
        /// Name of the published dataset.
        /// </summary>
        [DataAnnotations.Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
        [Description("Name of the published dataset.")]
        [DefaultValue("")]
        [DisplayName("Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior]
        public string Name
        {
            get => _name;
            // A null name would break GetHashCode, which calls _name.GetHashCode without a check.
            set => _name = Always.PassThroughNonNull(value, "value");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAConfigurationVersion _configurationVersion = new UAConfigurationVersion();

        /// <summary>
        /// This is derived from the dictionary on every read, so it is never out of step with the
        /// entries.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ExtensionFieldCount => ExtensionFieldValueDictionary.Count;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UADataSetMetaData _dataSetMetaData = new UADataSetMetaData();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAKeyValueDictionary _extensionFieldValueDictionary = new UAKeyValueDictionary();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name = "";

        /// <summary>
        /// Zero entries count as having no extension fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool HasExtensionFields => ExtensionFieldCount != 0;

        /// <summary>
        /// Check if this object is equal to another object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/Equals(object)/*" />
        /// <include file="PublicApiDoc.xml" path="doc/mustNotContainFalse/*" />
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type comparison keeps equality symmetric: a derived instance never equals a
            // base instance even when the shared members match.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPublishedDataSetElement) obj);
        }

        /// <summary>
        /// Get the hash code of the element.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/GetHashCode/*" />
        public override int GetHashCode()
        {
            unchecked
            {
                // Only the base, the version and the name feed the hash. Every input is also
                // compared in Equals, so equal objects always hash alike; the other members just
                // add collisions.
                var hashCode = base.GetHashCode();
                // The multiply by 397 in an unchecked block is allowed to wrap on overflow, so
                // large intermediate values never throw.
                hashCode = (hashCode*397) ^ _configurationVersion.GetHashCode();
                hashCode = (hashCode*397) ^ _name.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Provide a string representation of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/ToString/*" />
        public override string ToString()
        {
            var result = $"\"{Name}\", ";
            // The class id appears only when it is not Guid.Empty, which keeps the default case
            // short.
            if (HasDataSetClassId)
                result += $"DataSetClassId={DataSetClassId}, ";
            // Name and class id have already been written, so they are passed in to be left out of
            // the metadata text.
            result += "DataSetMetaData=" + DataSetMetaData.ToStringExcept(Name, DataSetClassId);
            return result;
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPublishedDataSetElement" /> are equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/equalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPublishedDataSetElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPublishedDataSetElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the instances are equal; <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPublishedDataSetElement? left, [CanBeNull] UAPublishedDataSetElement? right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether two instances of <see cref="UAPublishedDataSetElement" /> are not equal.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/inequalityOperator/summary/*" />
        /// <param name="left">
        /// The first <see cref="UAPublishedDataSetElement" />. Can be a null reference.
        /// </param>
        /// <param name="right">
        /// The second <see cref="UAPublishedDataSetElement" />. Can be a null reference.
        /// </param>
        /// <returns>
        /// <c>true</c> if the classes are not equal; <c>false</c> if they are.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPublishedDataSetElement? left, [CanBeNull] UAPublishedDataSetElement? right)
        {
            return !object.Equals(left, right);
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/returns/shallowClone/*" />
        public override object Clone()
        {
            // Clone always returns a deep copy built by the copy constructor, despite the
            // shallow-clone wording in the included doc.
            return DeepClone();
        }

        #endregion

        #region _UAPublishedDataSetElement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublishedDataSetElement.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublishedDataSetElement.DataSetClassIdString { get => DataSetClassIdString; set => DataSetClassIdString = value ?? ""; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublishedDataSetElement.Name { get => Name; set => Name = value ?? ""; }

        #region _PortableInfo and _Info Members

        /// <summary>
        /// Returns the type of this object instance.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/returns/typeObject/*" />
        Type _UAPublishedDataSetElement.GetType()
        {
            // ReSharper disable once Mvp.KeywordNotResolved
            return base.GetType();
        }

        #endregion

        #endregion

        /// <summary>
        /// Indicates whether the referenced object is equal to this object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/paramNotNull/@name[text()='other']/parent::*" />
        /// <include file="PublicApiDoc.xml" path="doc/generalImpl/Equals(T)/*" />
        protected bool Equals([NotNull] UAPublishedDataSetElement other)
        {
            Always.RequiresNotNull(other, "other");
            // Unlike GetHashCode, this compares every member, including metadata, extension fields
            // and class id.
            return
                base.Equals(other)
                && _configurationVersion.Equals(other._configurationVersion)
                && _dataSetMetaData.Equals(other._dataSetMetaData)
                && _extensionFieldValueDictionary.Equals(other._extensionFieldValueDictionary)
                && string.Equals(_name, other._name)
                && DataSetClassId.Equals(other.DataSetClassId);
        }

        #region Component Members

        /// <summary>
        /// Creates a deep copy (<i>clone</i>) of the object.
        /// </summary>
        /// <include file="PublicApiDoc.xml" path="doc/calledFromClone/*" />
        /// <include file="PublicApiDoc.xml" path="doc/derivedClass/*" />
        [NotNull]
        private UAPublishedDataSetElement DeepClone()
        {
            return new UAPublishedDataSetElement(this);
        }

        #endregion

        /// <summary>
        /// Represents the stuff that we would have in <i>class invariant</i> if we programmed in Eiffel, and if C# had the
        /// <i>class invariants</i> feature.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These mirror the setter checks: no path through the constructors or setters can
            // store null in these fields.
            Debug.Assert(_configurationVersion != null);
            Debug.Assert(_dataSetMetaData != null);
            Debug.Assert(_extensionFieldValueDictionary != null);
            Debug.Assert(_name is not null);
        }

        #region Serialization-related methods for properties that are not browsable

        private void ResetConfigurationVersion()
        {
            // Reset, together with ShouldSerialize, is found by name through reflection by the
            // designer and serializer, which is why these private methods have no callers here.
            ConfigurationVersion = UAConfigurationVersion.Null;
        }

        private bool ShouldSerializeConfigurationVersion()
        {
            return ConfigurationVersion != UAConfigurationVersion.Null;
        }

        private void ResetDataSetClassId()
        {
            DataSetClassId = Guid.Empty;
        }

        private bool ShouldSerializeDataSetClassId()
        {
            return DataSetClassId != Guid.Empty;
        }

        private void ResetDataSetMetaData()
        {
            DataSetMetaData = new UADataSetMetaData();
        }

        private bool ShouldSerializeDataSetMetaData()
        {
            // This compares with a freshly built default instance, so it depends on how
            // UADataSetMetaData defines == and equality.
            return DataSetMetaData != new UADataSetMetaData();
        }

        private void ResetExtensionFieldValueDictionary()
        {
            // The dictionary instance is cleared in place rather than replaced, so anyone holding
            // a reference sees it empty.
            ExtensionFieldValueDictionary.Clear();
        }

        private bool ShouldSerializeExtensionFieldValueDictionary()
        {
            return ExtensionFieldValueDictionary.Count != 0;
        }

        #endregion
    }
}
