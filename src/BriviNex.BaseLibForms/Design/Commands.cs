using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Contains commands that are available in many development tools.
    /// </summary>
    /// <remarks>
    /// The commands contained in this class are used within VSPackages and are potentially used within other
    /// development tools that host designer-like technologies that are based on, or interoperable with the Component
    /// Object Model.
    /// </remarks>
    /// <note>
    /// Each menu item is associated with a defined command that can be invoked. Menu commands are assigned 32-bit IDs
    /// (Command IDs) that are used to associate them with commands and controls.
    /// Command IDs are grouped into Command Sets.
    /// Each command is identified by a pairing of a Command ID and a Command Set GUID.
    /// This structure provides a naming convention that is used to reference commands throughout the product.
    /// </note>

    [ComVisible(false)]
    public static class Commands
    {
        /// <summary>
        /// Called by the infrastructure to do the object invariant checking.
        /// </summary>
        [UsedImplicitly]
        private static void ObjectInvariant()
        {
        }

        /// <summary>
        /// Specifies the Command Set GUID for commands that are recognized across multiple development
        /// tools.
        /// </summary>
        private static readonly Guid StandardCommandSet = new Guid("{3364F3F5-9ABD-42D8-BFC7-F4162E70CBA5}");

        /// <summary>
        /// A <see cref="CommandID"/> for the DesignOnline command that is available in several
        /// designers.
        /// </summary>
        [NotNull]
        public static readonly CommandID DesignOnline = new CommandID(StandardCommandSet, 2);

        /// <summary>
        /// A <see cref="CommandID"/> for the DesignOffline command that is available in several
        /// designers.
        /// </summary>
        [NotNull]
        public static readonly CommandID DesignOffline = new CommandID(StandardCommandSet, 3);
    }
}
