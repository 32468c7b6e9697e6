using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    /// <summary>
    /// The row definitions of a <see cref="LivePointDataView"/>; the view follows the changes of the collection.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class PointDataRowDefinitionCollection : ObservableRangeCollection<PointDataRowDefinition>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public PointDataRowDefinitionCollection()
        {
        }

        /// <summary>
        /// Initializes a collection with row definitions.
        /// </summary>
        public PointDataRowDefinitionCollection([NotNull, ItemNotNull] IEnumerable<PointDataRowDefinition> collection)
            : base(collection)
        {
        }
    }

    /// <summary>
    /// The column definitions of a <see cref="LivePointDataView"/>; the view follows the changes of the collection.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class PointDataColumnDefinitionCollection : ObservableRangeCollection<PointDataColumnDefinition>
    {
        /// <summary>
        /// Initializes an empty collection.
        /// </summary>
        public PointDataColumnDefinitionCollection()
        {
        }

        /// <summary>
        /// Initializes a collection with column definitions.
        /// </summary>
        public PointDataColumnDefinitionCollection([NotNull, ItemNotNull] IEnumerable<PointDataColumnDefinition> collection)
            : base(collection)
        {
        }
    }

    /// <summary>
    /// Lets a handler supply the parameters of an operation on a point, before defaults are made for it.
    /// </summary>
    [ComVisible(false)]
    public class ParametersNeededEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes the event arguments for a point source.
        /// </summary>
        public ParametersNeededEventArgs([NotNull] BaseLib.Connectivity.Point.PointSourceDescriptor sourceDescriptor)
        {
            SourceDescriptor = sourceDescriptor ?? throw new ArgumentNullException(nameof(sourceDescriptor));
        }

        /// <summary>
        /// Gets the point source the parameters are needed for.
        /// </summary>
        [NotNull]
        public BaseLib.Connectivity.Point.PointSourceDescriptor SourceDescriptor { get; }

        /// <summary>
        /// Gets or sets the parameters; when left null, default parameters are made.
        /// </summary>
        [CanBeNull]
        public object Parameters { get; set; }
    }
}
