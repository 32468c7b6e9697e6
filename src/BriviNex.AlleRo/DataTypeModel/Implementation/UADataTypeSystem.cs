using JetBrains.Annotations;
using PrimitiveDataType = BriviNex.BaseLib.DataTypeModel.PrimitiveDataType;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    #region Class: UADataTypeSystem

    /// <summary>
    /// UA data type system.
    /// </summary>
    internal abstract class UADataTypeSystem
    {
        #region Constructors

        /// <summary>
        /// Protected constructor to prevent instantiating this class.
        /// </summary>
        protected UADataTypeSystem()
        {
        }

        #endregion

        #region Internal constants

        #region DataTypeClasses

        // ReSharper disable InconsistentNaming

        [NotNull]
        internal static readonly PrimitiveDataType BooleanPrimitiveDataType
            = new PrimitiveDataType("Boolean", "Boolean", typeof(bool));

        #endregion

        // ReSharper restore InconsistentNaming

        #endregion
    }

    #endregion
}
