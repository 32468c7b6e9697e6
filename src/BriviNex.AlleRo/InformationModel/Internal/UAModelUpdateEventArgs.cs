using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal
{
    /// <summary>
    /// Represents event arguments for <see cref="IUANotifyModelChange.ModelUpdate"/> event.
    /// </summary>
    [ComVisible(false)]
    public class UAModelUpdateEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAModelUpdateEventArgs(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            UAModelUpdateKind kind)
            : this(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), (IReadOnlyList<UAModelChangeElement>)null)
        {
            // This constructor chains with a null element list and then overwrites the ModelChange
            // kind set by the other constructor, so the kind passed here is what the event
            // carries.
            Kind = kind;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAModelUpdateEventArgs(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [CanBeNull, ItemNotNull] IReadOnlyList<UAModelChangeElement> modelChangeElementList)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNullOrAllNotNull(modelChangeElementList, nameof(modelChangeElementList));

            // Assigns the field directly; the null check above already holds, so the setter's
            // check is not repeated.
            _endpointDescriptor = endpointDescriptor;
            Kind = UAModelUpdateKind.ModelChange;
            // Goes through the setter, so a non-null list is checked again for null elements; a
            // null list means no element details.
            ModelChangeElementList = modelChangeElementList;
        }
        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Gets or sets the endpoint descriptor associated with the update.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="value"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get { return _endpointDescriptor; }
            // The descriptor must never be null, so the setter rejects null just as the
            // constructor does.
            set { _endpointDescriptor = value.PassThroughNonNull(nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the kind of the update.
        /// </summary>
        public UAModelUpdateKind Kind { get; set; }

        /// <summary>
        /// Gets or sets the model change elements.
        /// </summary>
        [CanBeNull, ItemNotNull]
        public IReadOnlyList<UAModelChangeElement> ModelChangeElementList
        {
            get { return _modelChangeElementList; }
            // Null is allowed for the whole list, but a supplied list must not contain null items.
            set { _modelChangeElementList = value.PassThroughNullOrAllNonNull(nameof(value)); }
        }

        #endregion

        #region Non-public Methods and Properties

        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _endpointDescriptor;

        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull, ItemNotNull]
        private IReadOnlyList<UAModelChangeElement> _modelChangeElementList;
        #endregion

        #region

        /// <exclude />
        // ReSharper disable UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
