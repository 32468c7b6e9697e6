using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents the configuration information for one variable.
    /// </summary>
    [Description("Represents the configuration information for one variable.")]
    [Designable]
    [DisplayName("OPC UA Published Variable Data")]
    [TypeConverter(typeof(ThisTypeConverter))]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [PublicAPI]
    [Guid("DA798E7B-F9EE-4C63-B134-AF1F7DA9C077")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UAPublishedVariableData))]
    [CLSCompliant(true)]
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable RedundantBaseQualifier
    public class UAPublishedVariableData : BriviNex.BaseLib.Info, ComTypes._UAPublishedVariableData
    {
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter() : base(new ExpandableObjectConverter(), typeof(UAPublishedVariableData))
            {
            }
        }

        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAPublishedVariableData()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="publishedVariableData">The instance to copy from.</param>
        public UAPublishedVariableData([NotNull] UAPublishedVariableData publishedVariableData)
            : base(Always.PassThroughNonNull(publishedVariableData, "publishedVariableData"))
        {
            this.AttributeId = publishedVariableData.AttributeId;
            this.DeadbandType = publishedVariableData.DeadbandType;
            this._deadbandValue = publishedVariableData.DeadbandValue;
            this._indexRangeList = new UAIndexRangeList(publishedVariableData.IndexRangeList);
            this._metaDataPropertyNameSet = new UAQualifiedNameSet(publishedVariableData.MetaDataPropertyNameSet);
            this._publishedVariable = new UANodeId(publishedVariableData.PublishedVariable);
            this._samplingIntervalHint = publishedVariableData.SamplingIntervalHint;
            this.SubstituteValue = ObjectUtilities.WeakClone(publishedVariableData.SubstituteValue);
        }

        #endregion

        #region Operators

#if FXCOP
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "That's the point of this method")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "That's the point of this method")]
#endif
        /// <summary>
        /// Indicates whether the argument objects are the same.
        /// </summary>
        /// <param name="left">An object to compare.</param>
        /// <param name="right">An object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are in the same state; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPublishedVariableData left, [CanBeNull] UAPublishedVariableData right)
        {
            return Equals(left, right);
        }

#if FXCOP
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "That's the point of this method")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "That's the point of this method")]
#endif
        /// <summary>
        /// Indicates whether the argument objects are not the same.
        /// </summary>
        /// <param name="left">An object to compare.</param>
        /// <param name="right">An object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are not in the same state; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPublishedVariableData left, [CanBeNull] UAPublishedVariableData right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Id of the attribute to publish.
        /// </summary>
        /// <remarks>
        /// Typically, the value is <see cref="UAAttributeId.Value"/> (the default), which causes the variable's Value to be published.
        /// </remarks>
        [Description("Id of the attribute to publish.")]
        [DefaultValue(UAAttributeId.Value)]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Attribute Id")]
        [Display(ShortName = "Attribute Id", Order = 2, AutoGenerateField = true)]
        [PropertyBehavior(true)]
        public UAAttributeId AttributeId { get; set; } = UAAttributeId.Value;

        /// <summary>
        /// A value that defines the deadband type and behavior.
        /// </summary>
        [Description("A value that defines the deadband type and behavior.")]
        [DefaultValue(UADeadbandType.None)]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Deadband Type")]
        [Display(ShortName = "Deadband Type", Order = 12, AutoGenerateField = true)]
        [PropertyBehavior(true)]
        [ColumnDisplay(MaximumWidth = 8)]
        public UADeadbandType DeadbandType { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _deadbandValue;

        /// <summary>
        /// The deadband value for the corresponding deadband type.
        /// </summary>
        [Description("The deadband value for the corresponding deadband type.")]
        [DefaultValue(0.0)]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Deadband Value")]
        [Display(ShortName = "Deadband Value", Order = 13, AutoGenerateField = true)]
        [PropertyBehavior(true)]
        [ColumnDisplay(MaximumWidth = 8)]
        [ValueLimits(0.0, Double.MaxValue)]
        public double DeadbandValue
        {
            get
            {
                return this._deadbandValue;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(value), "value");
                this._deadbandValue = value;
            }
        }

        /// <summary>
        /// Identifies a single element of an array, or a single range of indexes for arrays.
        /// </summary>
        [Description("Identifies a single element of an array, or a single range of indexes for arrays.")]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Index Range List")]
        [Display(ShortName = "Index Range List", Order = 3, AutoGenerateField = true)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ColumnDisplay(MaximumWidth = 11)]
        public UAIndexRangeList IndexRangeList
        {
            get
            {
                return this._indexRangeList;
            }
            set
            {
                this._indexRangeList = Always.PassThroughAllNonNull(value, "value");
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private UAIndexRangeList _indexRangeList = UAIndexRangeList.Empty;

        /// <summary>
        /// Specifies an array of properties to be included in the field metadata created for this variable.
        /// </summary>
        [Description("Specifies an array of properties to be included in the field metadata created for this variable.")]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Metadata Property Name Set")]
        [Display(ShortName = "Metadata Property Name Set", Order = 15, AutoGenerateField = false)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAQualifiedNameSet MetaDataPropertyNameSet
        {
            get
            {
                return this._metaDataPropertyNameSet;
            }
            set
            {
                this._metaDataPropertyNameSet = Always.PassThroughAllNonNull(value, "value");
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private UAQualifiedNameSet _metaDataPropertyNameSet = new UAQualifiedNameSet();

        /// <summary>
        /// The node Id of the published variable.
        /// </summary>
        [Description("The node Id of the published variable.")]
        [DisplayName("Published Variable")]
        [Display(ShortName = "Published Variable", Order = 1, AutoGenerateField = true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UANodeId PublishedVariable
        {
            get
            {
                return this._publishedVariable;
            }
            set
            {
                this._publishedVariable = Always.PassThroughNonNull(value, "value");
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeId _publishedVariable = UANodeId.Null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _samplingIntervalHint;

        /// <summary>
        /// A recommended rate of acquiring new values for change or deadband evaluation.
        /// </summary>
        [Description("A recommended rate of acquiring new values for change or deadband evaluation.")]
        [DefaultValue(0.0)]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Sampling Interval Hint")]
        [Display(ShortName = "Sampling Interval Hint", Order = 11, AutoGenerateField = true)]
        [PropertyBehavior(true)]
        [ColumnDisplay(MaximumWidth = 8)]
        public double SamplingIntervalHint
        {
            get
            {
                return this._samplingIntervalHint;
            }
            set
            {
                Always.Requires(IsValidSamplingIntervalHint(value), "value");
                this._samplingIntervalHint = value;
            }
        }

        private static bool IsValidSamplingIntervalHint(double value)
        {
            return value == -1 || value >= 0;
        }

        /// <summary>
        /// The value that is included in the dataset if the status code of the data value is Bad.
        /// </summary>
        [Description("The value that is included in the dataset if the status code of the data value is Bad.")]
        [DefaultValue(null)]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Substitute Value")]
        [Display(ShortName = "Substitute Value", Order = 14, AutoGenerateField = true)]
        [PropertyBehavior(true)]
        public object SubstituteValue { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="obj" /> and this instance have the same state, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPublishedVariableData) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (this._publishedVariable != null ? this._publishedVariable.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this._indexRangeList != null ? this._indexRangeList.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) this.AttributeId;
                return hashCode;
            }
        }

        /// <summary>
        /// Sets the value that is included in the dataset if the status code of the data value is Bad.
        /// </summary>
        /// <param name="substituteValue">The substitute value.</param>
        [Description("Sets the value that is included in the dataset if the status code of the data value is Bad.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetSubstituteValue(object substituteValue)
        {
            this.SubstituteValue = substituteValue;
        }

        /// <summary>
        /// Returns text representation of the variable in a human-readable form.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> containing a text representation of the object.
        /// </returns>
        public override string ToString()
        {
            return $"{this.PublishedVariable}, {this.AttributeId}";
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return this.DeepClone();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPublishedVariableData.DisplayString
        {
            get
            {
                return this.ToString();
            }
        }

        protected bool Equals([NotNull] UAPublishedVariableData other)
        {
            Always.RequiresNotNull(other, "other");

            return base.Equals(other) && this._deadbandValue.Equals(other._deadbandValue) && this._metaDataPropertyNameSet.SetEquals(other._metaDataPropertyNameSet) && Equals(this._publishedVariable, other._publishedVariable) && this._samplingIntervalHint.Equals(other._samplingIntervalHint) && Equals(this._indexRangeList, other._indexRangeList) && this.AttributeId == other.AttributeId && this.DeadbandType == other.DeadbandType && Equals(this.SubstituteValue, other.SubstituteValue);
        }

        #endregion

        #region Private methods

        [NotNull]
        private UAPublishedVariableData DeepClone()
        {
            return new UAPublishedVariableData(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetIndexRangeList()
        {
            this.IndexRangeList = UAIndexRangeList.Empty;
        }

        private bool ShouldSerializeIndexRangeList()
        {
            return this.IndexRangeList.Count != 0;
        }

        private void ResetMetaDataPropertyNameSet()
        {
            this.MetaDataPropertyNameSet.Clear();
        }

        private bool ShouldSerializeMetaDataPropertyNameSet()
        {
            return this.MetaDataPropertyNameSet.Count != 0;
        }

        private void ResetPublishedVariable()
        {
            this.PublishedVariable = UANodeId.Null;
        }

        private bool ShouldSerializePublishedVariable()
        {
            return !this.PublishedVariable.IsNull;
        }

        #endregion

        Type ComTypes._UAPublishedVariableData.GetType()
        {
            return this.GetType();
        }
    }
}
