namespace BriviNex.EasyOpc.UA.DataTypeModel
{
    /// <summary>
    /// This namespace contains classes related to modeling the data types of OPC UA.
    /// </summary>
    class NamespaceDoc
    {
    }
}
