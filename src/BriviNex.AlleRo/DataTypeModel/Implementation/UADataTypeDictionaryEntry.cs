using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// Common ancestor of OPC Binary and XML Schema dictionaries.
    /// </summary>
    internal class UADataTypeDictionaryEntry
    {
        /// <summary>
        /// The descriptor used to retrieve this.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly UAModelNodeDescriptor _descriptor;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="descriptor">The descriptor that identifies the node that serves as the data type dictionary
        /// in the information model.</param>
        public UADataTypeDictionaryEntry([NotNull] UAModelNodeDescriptor descriptor)
        {
            // The descriptor is stored as given; this constructor does not check it for null, so
            // derived classes check it before passing it here.
            _descriptor = descriptor;
        }

        /// <summary>
        /// Gets the descriptor used to retrieve this description.
        /// </summary>
        /// <value>
        /// The descriptor used to retrieve this entry.
        /// </value>
        [NotNull]
        public UAModelNodeDescriptor Descriptor
        {
            // Read-only for the life of the entry, so the descriptor can serve as a stable key for
            // finding this dictionary again.
            get { return _descriptor; }
        }

        #region Object invariant

        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
