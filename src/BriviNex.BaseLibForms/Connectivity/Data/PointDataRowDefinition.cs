using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    /// <summary>
    /// Defines a row of a <see cref="LivePointDataView"/>: the point, and the parameters it is subscribed with.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class PointDataRowDefinition
    {
        /// <summary>
        /// Initializes a row definition with an empty point source descriptor (for serialization).
        /// </summary>
        public PointDataRowDefinition()
            : this(new PointSourceDescriptor())
        {
        }

        /// <summary>
        /// Initializes a row definition for a point source.
        /// </summary>
        /// <param name="sourceDescriptor">The point and its subscribe parameters.</param>
        public PointDataRowDefinition([NotNull] PointSourceDescriptor sourceDescriptor)
        {
            _sourceDescriptor = Always.PassThroughNonNull(sourceDescriptor, nameof(sourceDescriptor));
        }

        /// <summary>
        /// Gets or sets the point and the parameters it is subscribed with.
        /// </summary>
        [NotNull]
        public PointSourceDescriptor SourceDescriptor
        {
            get => _sourceDescriptor;
            set => _sourceDescriptor = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <inheritdoc />
        public override string ToString() => _sourceDescriptor.ToString();

        [NotNull]
        private PointSourceDescriptor _sourceDescriptor;
    }
}
