/*
 * Builds the model around a read-only model provider and, in the constructor, seeds the node type
 * dictionary with a fixed set of variable node types, so that node type lookups work as soon as
 * construction completes. GetDataType turns a data type ID into the .NET type used when generic
 * node types are closed.
 */
namespace BriviNex.EasyOpc.UA.InformationModel;

// ------------------------------- GENERATED CODE -------------------------------
// ----------------- Remove this line in order to preserve it. ------------------

/// <summary>
/// Implements the OPC-UA information model, based on the associated model provider.
/// </summary>

[global::System.Runtime.InteropServices.ComVisible(false)]
[global::System.ComponentModel.Description("Implements the OPC-UA information model, based on the associated model provider.")]
[global::BriviNex.BaseLib.Annotations.Designable]
[global::System.ComponentModel.DisplayName("OPC-UA Model")]
[global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
public sealed partial class UAModel
{
    #region Construction

    public UAModel([global::JetBrains.Annotations.NotNull] IUAReadOnlyModelProvider readOnlyModelProvider)
    {
        // The provider is checked and stored first; the registrations that follow only read
        // attributes and fill the dictionary.
        global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(readOnlyModelProvider, "readOnlyModelProvider");

        ReadOnlyModelProvider = readOnlyModelProvider;

        // Default configuration of the model
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.InformationModel.UABaseDataVariable<,>));
        // Open generic types are stored as type definitions and are closed later for each node
        // from its data type and value rank.
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.InformationModel.UABaseVariable<,>));
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.InformationModel.UAPropertyNode<,>));
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.DataAccess.UAAnalogItemNode<,>));
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.DataAccess.UADataItemNode<,>));
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.DataAccess.UADiscreteItemNode<,>));
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.DataAccess.UAMultiStateDiscreteNode<,>));
        // The only non-generic entry, so lookups that resolve to it skip the data type and value
        // rank queries.
        DefineNodeType(typeof(global::BriviNex.EasyOpc.UA.DataAccess.UATwoStateDiscreteNode));
    }

    #endregion // Construction

    #region Private methods

    [global::JetBrains.Annotations.NotNull]
    private static global::System.Type GetDataType([global::JetBrains.Annotations.NotNull] global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId dataTypeId)
    {
        global::System.Type type;
        // Static because it depends only on the UAType data type table; an unknown ID throws with
        // the ID in the message instead of returning null.
        if (!global::BriviNex.EasyOpc.UA.UAType.TryGetDataType(dataTypeId, out type))
        {
            var exception = global::BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.SetErrorId(
                new global::BriviNex.EasyOpc.UA.InformationModel.UAModellingException(
                    string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-UA model could not find a data type for data type ID {0}.", dataTypeId)),
                "BriviNex.{E719AF97}");
            throw exception;
        }
        return type;
    }

    #endregion // Private methods
}
