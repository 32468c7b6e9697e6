using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    /// <summary>
    /// Defines important XML namespaces and known type names in the OPC UA "OPC Binary" data type system.
    /// </summary>
    /// <remarks>
    /// XML namespaces and known type names defined by the OPC Foundation for their primary
    /// "OPC Binary" data type system are defined here. 
    /// </remarks>
    [ComVisible(false)]
    public static class UAOpcBinaryDtsDefinitions
    {
        // --- XML Namespaces ---

        /// <summary>
        /// XML namespace where OPC UA referenced/standard data types are defined.
        /// </summary>
        public const string StandardTypesNamespace = "http://opcfoundation.org/BinarySchema/";

        /// <summary>
        /// XML namespace where OPC UA built-in data types are defined.
        /// </summary>
        public const string BuiltInTypesNamespace = "http://opcfoundation.org/UA/BuiltInTypes/";
        
        /// <summary>
        /// Alternative XML namespace where OPC UA built-in data types are defined.
        /// </summary>
        public const string BuiltIn200802TypesNamespace = "http://opcfoundation.org/UA/2008/02/Types.bsd";

        /// <summary>
        /// XML namespace where general OPC UA specific data types are defined.
        /// </summary>
        public const string OpcUATypesNamespace = "http://opcfoundation.org/UA/";

        /// <summary>
        /// XML namespace where fix-up or dummy data types are defined.
        /// </summary>
        public const string FixupTypesNamespace = "http://brivinex.com/OpcUA/Fixup/";
    }
}
