/*
 * Maps OPC-UA model nodes to the .NET types that represent them. Types are registered into a
 * shared dictionary under each type definition ID named by their UATypeDefinitionIdAttribute. A
 * lookup asks the read-only model provider for the node's type definition ID and finds the
 * registered type, climbing to base type definition IDs while any are returned. When the
 * registered type is a generic type definition, it is closed with arguments built from the node's
 * data type and value rank. Every provider query treats a null result and an unsuccessful result
 * as separate errors, each raising UAModellingException with its own error ID.
 */
namespace BriviNex.EasyOpc.UA.InformationModel;

// Additional code for UAModel.

partial class UAModel
{
    #region Public properties

    /// <summary>
    /// The read-only model provider that is used with the model.
    /// </summary>

    [global::System.ComponentModel.Description("The read-only model provider that is used with the model.")]
    [global::System.ComponentModel.DisplayName("Read-Only Model Provider")]
    [global::JetBrains.Annotations.NotNull]
    public IUAReadOnlyModelProvider ReadOnlyModelProvider { get; }
    #endregion // Public properties

    #region Public methods

    /// <summary>
    /// Gets the model node type for a node with the specified descriptor.
    /// </summary>

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = global::BriviNex.BaseLib.Design.Justification.NotNullValidatedByAssert)]
    [global::JetBrains.Annotations.NotNull]
    public global::System.Type GetNodeType([global::JetBrains.Annotations.NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // A null descriptor fails here, before the provider is queried at all.
        global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");

        // The two node class flags are combined with a bitwise OR so that both classes are passed
        // to the provider in a single call.
        var getTypeDefinitionIdResult = ReadOnlyModelProvider.GetTypeDefinitionId(modelNodeDescriptor,
            global::BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.Object | global::BriviNex.EasyOpc.UA.AddressSpace.UANodeClass.VariableType);
        // A null result means the provider has nothing to say about this node, which is reported
        // separately from a query that ran and failed.
        if (getTypeDefinitionIdResult == null)
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(
                    string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
                        "The OPC-UA model provider has no knowledge about the type definition for model node \"{0}\".", modelNodeDescriptor)),
                "BriviNex.{C3D72DE4}");
            throw exception;
        }
        // On failure the provider's own exception becomes the inner exception, so the underlying
        // cause travels with the modelling error.
        if (!getTypeDefinitionIdResult.Succeeded)
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(
                    string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
                        "The OPC-UA model provider encountered a failure when obtaining the type definition for model node \"{0}\".",
                        modelNodeDescriptor), getTypeDefinitionIdResult.Exception),
                "BriviNex.{2B5AF024}");
            throw exception;
        }
        var typeDefinitionId = getTypeDefinitionIdResult.Value;

        // Hands over to the private overload, which does the dictionary lookup; the descriptor
        // goes along only because a generic node type needs further provider queries to build its
        // type arguments.
        return GetNodeType(typeDefinitionId, modelNodeDescriptor);
    }
    #endregion // Public methods

    #region Private methods

    /// <summary>
    /// Registers one type under every type definition ID in its UATypeDefinitionIdAttribute list;
    /// the false argument means only attributes declared directly on the type are read, not
    /// inherited ones.
    /// </summary>
    private void DefineNodeType([global::JetBrains.Annotations.NotNull] global::System.Type nodeType)
    {
        var attributes = global::BriviNex.BaseLib.Reflection.Extensions.MemberInfoExtension
            .GetCustomAttributesNotNull<UATypeDefinitionIdAttribute>(nodeType, false);
        // Reuses the sequence when it is already a list, so the Any check and the loop below do
        // not enumerate it twice.
        var attributeList = attributes as global::System.Collections.Generic.IList<UATypeDefinitionIdAttribute>
            ?? global::System.Linq.Enumerable.ToList(attributes);
        // A type without the attribute is rejected even when it is abstract, because this check
        // runs before the abstract test.
        if (!global::System.Linq.Enumerable.Any(attributeList))
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(
                    string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
                        global::BriviNex.EasyOpc.UA.Resource1.UAModel_DefineNodeType_UATypeDefinitionIdAttributeMissing, nodeType)),
                "BriviNex.{1A412277}");
            throw exception;
        }

        foreach (var attribute in attributeList)
        {
            // A node ID is built from each attribute's ExpandedText; for an abstract type the loop
            // still builds the IDs but registers nothing, so no dictionary entry for that type
            // ever exists.
            var typeDefinitionId = new global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId(attribute.ExpandedText);
            // We could check here whether the _TypeDefinition attribute is a superclass
            // of the class, but the checking requests to have the class type of arguments passed, not full class,
            // which prevents us doing it in the constructor. We would have to create a separate method for this.
            if (!nodeType.IsAbstract)
            {
                DefineNodeType(typeDefinitionId, nodeType);
            }
        }
    }

    private void DefineNodeType([global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId typeDefinitionId,
        [global::JetBrains.Annotations.NotNull] global::System.Type nodeType)
    {
        // The type definition ID is the key, so each ID maps to exactly one node type; what
        // happens on a repeated ID is left to AddNew.
        global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IDictionaryExtension.AddNew(_nodeTypeDictionary, typeDefinitionId, nodeType);
    }

    /// <summary>
    /// Returns true with the type registered for the ID or its nearest ancestor that has an entry;
    /// on false, nodeType holds whatever the last TryGetValue left, which is null for a reference
    /// type.
    /// </summary>
    private bool FindNodeType([global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId typeDefinitionId, [global::JetBrains.Annotations.CanBeNull] out global::System.Type nodeType)
    {
        // If not found, go up the type definition hierarchy until it is found.
        for (; ; )
        {
            // Strictly, we should check whether we are at the top of the type sutype hierarchy (which is ReferenceTypes),
            // but it is probably OK to assume that such an ID will never appear in the hierarchy.
            if (_nodeTypeDictionary.TryGetValue(typeDefinitionId, out nodeType))
                return true;
            // Each pass climbs one level in the hierarchy; the loop ends on a dictionary hit or
            // when no base ID comes back.
            var baseTypeDefinitionId = GetBaseTypeDefinitionId(typeDefinitionId);
            if (baseTypeDefinitionId == null)
                break;
            typeDefinitionId = baseTypeDefinitionId;
        }

        // Not found.
        return false;
    }

    /// <summary>
    /// In the shown code this returns null for every ID, so FindNodeType performs exactly one
    /// dictionary lookup.
    /// </summary>
    [global::JetBrains.Annotations.CanBeNull]
    private global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId GetBaseTypeDefinitionId(
        [global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId typeDefinitionId)
    {
        return null;
    }

    /// <summary>
    /// Same two-stage check as the type definition query: a null result and a failed result raise
    /// different errors, and only a successful result's value is returned.
    /// </summary>
    [global::JetBrains.Annotations.NotNull]
    private global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId GetNodeDataTypeId(
        [global::JetBrains.Annotations.NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        var getDataTypeIdResult = ReadOnlyModelProvider.GetDataTypeId(modelNodeDescriptor);
        if (getDataTypeIdResult == null)
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(string.Format(
                    global::System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-UA model provider has no knowledge about the data type for model node \"{0}\".", modelNodeDescriptor)),
                "BriviNex.{A631B5EE}");
            throw exception;
        }
        if (!getDataTypeIdResult.Succeeded)
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(string.Format(
                    global::System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-UA model provider encountered a failure when obtaining the data type for model node \"{0}\".",
                    modelNodeDescriptor), getDataTypeIdResult.Exception),
                "BriviNex.{65F3A831}");
            throw exception;
        }
        return getDataTypeIdResult.Value;
    }

    [global::JetBrains.Annotations.NotNull]
    private global::System.Type GetNodeType(
        [global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId typeDefinitionId,
        [global::JetBrains.Annotations.NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        global::System.Type nodeType;
        // The error names the type definition ID rather than the node, since that ID is what had
        // no entry.
        if (!FindNodeType(typeDefinitionId, out nodeType))
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(string.Format(
                    global::System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-UA model could not find a node type for type definition ID \"{0}\".", typeDefinitionId)),
                "BriviNex.{1A928819}");
            throw exception;
        }

        // A non-generic registered type, such as the two-state discrete node, is returned as is,
        // with no data type or value rank queries.
        if (nodeType.IsGenericTypeDefinition)
        {
            // The node type is generic - complete it with the two type arguments, which are taken from the node properties.
            var typeArgument1 = GetNodeTypeArgument(modelNodeDescriptor);
            // Example: if the node's value type is X, the result is the registered generic type
            // closed as NodeType<Cls.GetClsType(X), X>, so the first argument is what GetClsType
            // returns for X and the second is X itself.
            var type = global::BriviNex.BaseLib.Runtime.Cls.GetClsType(typeArgument1);
            var typeArgument2 = typeArgument1;
            nodeType = nodeType.MakeGenericType(type, typeArgument2);
        }

        return nodeType;
    }

    [global::JetBrains.Annotations.NotNull]
    private global::System.Type GetNodeTypeArgument([global::JetBrains.Annotations.NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Two provider-derived steps: the data type ID becomes a .NET type through GetDataType,
        // which throws for an unknown ID, and that type is then combined with the value rank by
        // UAType.GetValueType.
        var dataType = GetDataType(GetNodeDataTypeId(modelNodeDescriptor));
        var valueRank = GetNodeValueRank(modelNodeDescriptor);
        return global::BriviNex.EasyOpc.UA.UAType.GetValueType(dataType, valueRank);
    }

    private int GetNodeValueRank([global::JetBrains.Annotations.NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // The value rank goes through the same null-versus-failure check as the other provider
        // queries.
        var getValueRankResult = ReadOnlyModelProvider.GetValueRank(modelNodeDescriptor);
        if (getValueRankResult == null)
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(string.Format(
                    global::System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-UA model provider has no knowledge about the value rank for model node \"{0}\".", modelNodeDescriptor)),
                "BriviNex.{A1811F56}");
            throw exception;
        }
        if (!getValueRankResult.Succeeded)
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(string.Format(
                    global::System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-UA model provider encountered a failure when obtaining the value rank for model node \"{0}\".",
                    modelNodeDescriptor), getValueRankResult.Exception),
                "BriviNex.{77B2690A}");
            throw exception;
        }
        return getValueRankResult.Value;
    }
    #endregion // Private methods
}
