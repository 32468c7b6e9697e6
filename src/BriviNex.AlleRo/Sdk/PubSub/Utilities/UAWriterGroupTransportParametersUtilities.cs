using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub.Configuration;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

/// <summary>
/// Contains utility functions related to the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupTransportParameters"/> class.
/// </summary>
internal class UAWriterGroupTransportParametersUtilities
{
    /// <summary>
    /// Assigns values from a SDK writer group transport data type.
    /// </summary>
    /// <param name="uaWriter">UAWriterGroupTransportParameters.</param>
    /// <param name="writerGroupTransportData">SDK writer group transport data type.</param>
    public static void AssignFrom(
        [NotNull] UAWriterGroupTransportParameters uaWriter,
        [NotNull] WriterGroupTransportDataType writerGroupTransportData)
    {
    }
}
