namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// Types for working with data type description and information modeling.
    /// </summary>

    class NamespaceDoc
    {
    }
}
