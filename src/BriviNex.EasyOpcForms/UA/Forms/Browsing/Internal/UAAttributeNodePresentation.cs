using System;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// UA Attribute browse node presentation.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    internal class UAAttributeNodePresentation : EnumMemberNodePresentation<UAAttributeId>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAAttributeNodePresentation()
            : base("OPC-UA Attribute", Properties.Resources.attributes_display, AttributeIconGuid)
        {
        }

        #region INodePresentation Members

        /// <summary>
        /// Returns the category, display name and description of the specified icon GUID's meaning.
        /// </summary>
        /// <param name="iconGuid">The icon GUID.</param>
        /// <param name="category">The icon category.</param>
        /// <param name="displayName">The icon display name.</param>
        /// <param name="description">The icon description.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="iconGuid"/> is known to this instance;
        /// <b>false</b> if it is not known.
        /// </returns>
        public override bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName,
            out string description)
        {
            // The own attribute GUID is checked first. Any other GUID is left to the base class,
            // so the legends the base knows stay available.
            string displayName1 = null;
            if (iconGuid == AttributeIconGuid)
            {
                displayName1 = "Attribute";
            }

            if (displayName1 == null)
            {
                // The base call assigns all out parameters and supplies the return value for GUIDs
                // this class does not recognise.
                return base.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
            }

            // The category string is identical to the one the UA application presentation uses.
            category = "OPC UA Client-Server";
            displayName = displayName1;
            description = "";
            return true;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The same value is passed to the base constructor and compared in GetIconGuidLegend, so
        /// both places always refer to one icon.
        /// </summary>
        private static readonly Guid AttributeIconGuid = new Guid("{58A350E2-42AF-4578-8355-73247727639B}");

        #endregion
    }
}
