/*
 * Abstract base that keeps a callback function and two Guid values in readonly fields, set once by
 * the protected constructor.
 */
using System;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    internal abstract class BrowseNodesCallBackParameters
    {
        #region Public Fields
        public readonly BrowseNodesCallBackFunction Function;
        public readonly Guid IsActiveGuid;
        public readonly Guid LineGuid;
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Protected, so only derived classes create instances; no argument is checked here.
        /// </summary>
        protected BrowseNodesCallBackParameters(BrowseNodesCallBackFunction function, Guid isActiveGuid, Guid lineGuid)
        {
            this.Function = function;
            this.IsActiveGuid = isActiveGuid;
            this.LineGuid = lineGuid;
        }
        #endregion
    }

    #endregion
}
