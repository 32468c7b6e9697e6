using System;
using System.ComponentModel;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel
{
#pragma warning disable 1591 // missing XML comment

    /// <summary>
    /// Empty holder for documentation of the DataTypeModel namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    /// <summary>
    /// Describes an OPC UA data type.
    /// </summary>
    /// <seealso cref="UADataTypeDescriptor{T}"/>
    [DisplayName("OPC-UA Data Type Descriptor")]
    internal sealed class UADataTypeDescriptor<T> : UADataTypeDescriptor
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UADataTypeDescriptor{T}"/>.
        /// </summary>
        public UADataTypeDescriptor([NotNull] UADataTypeDescriptor dataTypeDescriptor)
            : this(new UAModelNodeDescriptor(Check.PassThroughNonNull(dataTypeDescriptor, nameof(dataTypeDescriptor)).DataTypeDictionaryId), (T)ObjectUtilities.WeakClone(Check.PassThroughNonNull(dataTypeDescriptor, nameof(dataTypeDescriptor)).DataTypeDescription))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="UADataTypeDescriptor{T}"/>.
        /// </summary>
        public UADataTypeDescriptor([NotNull] UAModelNodeDescriptor dataTypeDictionaryDescriptor,
            [NotNull] T dataTypeDescription)
            : base(
                Check.PassThroughNonNull(dataTypeDictionaryDescriptor, nameof(dataTypeDictionaryDescriptor)),
                Check.PassThroughNonNull(dataTypeDescription, nameof(dataTypeDescription)))
        {
        }

        /// <summary>
        /// Gets or sets the OPC UA data type description.
        /// </summary>
        [DisplayName("Data Type Description")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public new T DataTypeDescription
        {
            // The cast holds because ValidateDataTypeDescription rejects any description that is
            // not a T.
            get { return (T)base.DataTypeDescription; }
            // Type compatibility is not checked here but in the overridden
            // ValidateDataTypeDescription.
            set { base.DataTypeDescription = value; }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through the copying constructor, so the copy gets its own dictionary
            // descriptor and a weak clone of the description.
            return DeepClone();
        }

        /// <inheritDoc />
        protected override void ValidateDataTypeDescription(object dataTypeDescription)
        {
            // Base validation runs first, so base checks apply before the type test.
            base.ValidateDataTypeDescription(dataTypeDescription);

            // A null description fails this test too, but only if the base call has not already
            // thrown.
            if (!(dataTypeDescription is T))
            {
                // The message names both the actual and the required type; the error ID is
                // attached so callers can tell this failure apart.
                throw new ArgumentException(
                        String.Format(CultureInfo.CurrentCulture, "The OPC UA data type description \"{0}\" is not compatible with \"{1}\".", dataTypeDescription.GetType(),
                            typeof(T)), nameof(dataTypeDescription)).
                    SetErrorId("BriviNex.{6207D835}");
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private UADataTypeDescriptor<T> DeepClone()
        {
            // Uses the constructor that copies from an existing descriptor, which weakly clones
            // the description and casts it back to T.
            return new UADataTypeDescriptor<T>(this);
        }
    }
}
