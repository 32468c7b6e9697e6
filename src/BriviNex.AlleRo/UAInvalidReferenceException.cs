using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// An exception generated when OPC UA node that does not exist or is invalid
    /// for the expected usage has been referenced.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    [Description("An exception generated when OPC UA node that does not exist or is invalid for the expected usage has been referenced.")]
    [DisplayName("OPC-UA Invalid Reference Exception")]
    public class UAInvalidReferenceException : Exception2
    {
        #region Construction

        /// <summary>
        ///   Initializes a new instance of the <c>UAInvalidReferenceException</c> class.
        /// </summary>
        public UAInvalidReferenceException()
            : this("An OPC UA node that does not exist or is invalid for the expected usage has been referenced.")
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAInvalidReferenceException</c> class.
        /// </summary>
        /// <param name="message">
        ///   The message.
        /// </param>
        public UAInvalidReferenceException([NotNull] string message)
            : this(Always.PassThroughNonNull(message, nameof(message)), null)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAInvalidReferenceException</c> class.
        /// </summary>
        /// <param name="message">
        ///   A message that describes the error.
        /// </param>
        /// <param name="innerException">
        ///   Inner exception.
        /// </param>
        public UAInvalidReferenceException([NotNull] string message, [CanBeNull] Exception innerException)
            : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <c>UAInvalidReferenceException</c> class with serialized
        ///   data.
        /// </summary>
        /// <param name="info">
        ///   The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        ///   The contextual information about the source or destination.
        /// </param>
        protected UAInvalidReferenceException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Both descriptors may be null; GetObject is used rather than GetObjectNotNull so that
            // a missing reference round-trips as null.
            EndpointDescriptor = info.GetObject<UAEndpointDescriptor>(nameof(EndpointDescriptor));
            NodeDescriptor = info.GetObject<UANodeDescriptor>(nameof(NodeDescriptor));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Null means no endpoint was associated with the error, which is why the property defaults
        /// to null.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The OPC UA endpoint descriptor related to the exception.")]
        [DisplayName("Endpoint Descriptor")]
        public UAEndpointDescriptor EndpointDescriptor { get; set; }

        [CanBeNull]
        [DefaultValue(null)]
        [Description("The OPC UA node descriptor related to the exception.")]
        [DisplayName("Node Descriptor")]
        public UANodeDescriptor NodeDescriptor { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Serializes the entity to a SerializationInfo object.
        /// </summary>
        /// <param name="info">
        ///   The serialization information.
        /// </param>
        /// <param name="context">
        ///   The Streaming Context.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The order matters: the base data is written first, then the two descriptors. The
            // names must match those read in the deserialization constructor.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(EndpointDescriptor), EndpointDescriptor);
            info.AddValue(nameof(NodeDescriptor), NodeDescriptor);
        }

        #endregion
    }
}
