using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// This namespace contains internal classes supporting the functionality of this library.
    /// </summary>
    [InternalOnlyNamespace(true, true)]
    class NamespaceDoc
    {
    }
}
