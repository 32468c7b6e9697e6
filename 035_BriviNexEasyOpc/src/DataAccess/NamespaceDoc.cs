/*
 * Declares an internal class in this namespace with no state and an empty public constructor.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    internal class NamespaceDoc
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NamespaceDoc()
        {
        }

        #endregion
    }
}
