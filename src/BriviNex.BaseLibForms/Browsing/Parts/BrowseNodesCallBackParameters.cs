/*
 * Abstract base holding a callback function and two Guids, all set once by the protected
 * constructor and exposed as readonly fields that derived parameter types share.
 */
using System;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal abstract class BrowseNodesCallBackParameters
    {
        public readonly BrowseNodesCallBackFunction Function;
        public readonly Guid IsActiveGuid;
        public readonly Guid LineGuid;

        protected BrowseNodesCallBackParameters(
            BrowseNodesCallBackFunction function,
            Guid isActiveGuid,
            Guid lineGuid)
        {
            Function = function;
            IsActiveGuid = isActiveGuid;
            LineGuid = lineGuid;
        }
    }
}
