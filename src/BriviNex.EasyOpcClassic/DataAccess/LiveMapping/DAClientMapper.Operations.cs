// The operations of the OPC-DA client mapper on a set of mappings (the parameterless ones in DAClientMapper.cs call
// them; DAClientMapperExtension, DABinder and DAPropertyBinding use them too), in the form of the UA client mapper
// (UAClientMapper.Methods.cs).
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    partial class DAClientMapper
    {
        /// <summary>
        /// The mappings of this mapper that take part in the client operations.
        /// </summary>
        [NotNull, ItemNotNull]
        private IEnumerable<IDAClientMapping> ClientMappings => Mappings.OfType<IDAClientMapping>().ToList();

        /// <summary>
        /// Performs the Get operation (obtains the property values) on the given mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Get([NotNull, ItemNotNull] IEnumerable<IDAClientMapping> mappings) =>
            Execute(mappings, (mapping, context) => mapping.Get(context), ProcessGets);

        /// <summary>
        /// Performs the Read operation on the given mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Read([NotNull, ItemNotNull] IEnumerable<IDAClientMapping> mappings) =>
            Execute(mappings, (mapping, context) => mapping.Read(context), ProcessReads);

        /// <summary>
        /// Performs the Subscribe (if <paramref name="active"/>) or Unsubscribe operation on the given mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Subscribe(bool active, [NotNull, ItemNotNull] IEnumerable<IDAClientMapping> mappings) =>
            Execute(mappings, (mapping, context) => mapping.Subscribe(context, active),
                active ? ProcessSubscribes : (System.Action<DAClientOperationContext>)ProcessUnsubscribes);

        /// <summary>
        /// Performs the Write operation on the given mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Write([NotNull, ItemNotNull] IEnumerable<IDAClientMapping> mappings) =>
            Execute(mappings, (mapping, context) => mapping.Write(context), ProcessWrites);

        /// <summary>
        /// Registers the mappings in a new operation context, then makes the client calls, as one operation of the
        /// mapper.
        /// </summary>
        private void Execute([NotNull, ItemNotNull] IEnumerable<IDAClientMapping> mappings,
            [NotNull] System.Action<IDAClientMapping, DAClientOperationContext> register,
            [NotNull] System.Action<DAClientOperationContext> process)
        {
            Always.RequiresAllNotNull(mappings, nameof(mappings));
            List<IDAClientMapping> mappingList = mappings.ToList();
            if (mappingList.Count == 0)
                return;
            ExecuteOperation(() =>
            {
                var operationContext = new DAClientOperationContext(this);
                foreach (IDAClientMapping mapping in mappingList)
                    register(mapping, operationContext);
                process(operationContext);
            });
        }

        protected internal override DAItemSource CreateItemSource(DAMappingContext mappingContext,
            DAMemberMappingDefinition memberMappingDefinition)
        {
            Always.RequiresNotNull(mappingContext, nameof(mappingContext));
            Always.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
            // The item is the node of the mapping context; the item attribute adds the access path and the requested
            // data type.
            DAItemAttribute itemAttribute = memberMappingDefinition.ItemAttribute;
            DANodeDescriptor nodeDescriptor = mappingContext.NodeDescriptor;
            var itemDescriptor = new DAItemDescriptor(nodeDescriptor.NodePath, nodeDescriptor.ItemId, nodeDescriptor.BrowsePath,
                itemAttribute.RequestedDataType, itemAttribute.AccessPath);
            return new DAClientItemSource(mappingContext.ServerDescriptor, itemDescriptor, mappingContext.GroupParameters,
                mappingContext.ReadParameters);
        }

        protected internal override DAPropertySource CreatePropertySource(DAMappingContext mappingContext,
            DAMemberMappingDefinition memberMappingDefinition)
        {
            Always.RequiresNotNull(mappingContext, nameof(mappingContext));
            Always.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
            DAPropertyAttribute propertyAttribute = memberMappingDefinition.PropertyAttribute;
            DAPropertyDescriptor propertyDescriptor = string.IsNullOrEmpty(propertyAttribute.QualifiedName)
                ? new DAPropertyDescriptor(propertyAttribute.PropertyId)
                : new DAPropertyDescriptor(propertyAttribute.PropertyId, propertyAttribute.QualifiedName);
            return new DAClientPropertySource(mappingContext.ServerDescriptor, mappingContext.NodeDescriptor, propertyDescriptor);
        }
    }
}
