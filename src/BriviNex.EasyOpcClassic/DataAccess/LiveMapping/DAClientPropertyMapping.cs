using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// An OPC Data Access property mapping of the client mapper: it takes part in the Get operation, which obtains
    /// the property values.
    /// </summary>
    [ComVisible(false)]
    [DisplayName("OPC-DA Client Property Mapping")]
    public sealed class DAClientPropertyMapping : DAPropertyMapping, IDAClientMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientPropertyMapping"/> class.
        /// </summary>
        /// <param name="parent">The parent mapping, if any.</param>
        /// <param name="propertyType">The type of the property value.</param>
        /// <param name="kind">Which part of the property value result is mapped.</param>
        public DAClientPropertyMapping([CanBeNull] AbstractMapping parent, [NotNull] Type propertyType, DAPropertyMappingKind kind)
            : base(parent, Always.PassThroughNonNull(propertyType, nameof(propertyType)), kind)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientPropertyMapping"/> class, with no parent mapping.
        /// </summary>
        public DAClientPropertyMapping([NotNull] Type propertyType, DAPropertyMappingKind kind)
            : this(null, Always.PassThroughNonNull(propertyType, nameof(propertyType)), kind)
        {
        }

        /// <summary>
        /// The property source of this mapping.
        /// </summary>
        [CanBeNull]
        public new DAPropertySource MappingSource => (DAPropertySource)base.MappingSource;

        void IDAClientMapping.Get(DAClientOperationContext clientOperationContext)
        {
            Always.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));
            clientOperationContext.RegisterGetProperty(this);
        }

        void IDAClientMapping.Read(DAClientOperationContext clientOperationContext)
        {
            // Property values are got, not read.
        }

        void IDAClientMapping.Subscribe(DAClientOperationContext clientOperationContext, bool active)
        {
            // Properties cannot be subscribed to.
        }

        void IDAClientMapping.Write(DAClientOperationContext clientOperationContext)
        {
            // Properties cannot be written.
        }
    }
}
