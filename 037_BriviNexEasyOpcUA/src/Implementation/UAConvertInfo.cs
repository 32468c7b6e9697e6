using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Contains information related to reading or writing of an attribute of a node in a UA server.
    /// </summary>
    internal sealed class UAConvertInfo : UAConvertInfoBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UAAttributeData _attributeData;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAConvertInfo"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"/> is a null reference (<b>Nothing</b> in Visual Basic) -or-
        /// <paramref name="nodeDescriptor"/> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public UAConvertInfo([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAAttributeData attributeData)
            : base(
                Check.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"),
                Check.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"),
                attributeId
                )
        {
            // The constructor checks the endpoint and node descriptors, but stores the attribute
            // data as given, so a null here is not caught.
            _attributeData = attributeData;
        }

        /// <summary>
        /// Test metadata declares that assigning null to this property is expected to throw
        /// ArgumentNullException; the setter enforces this.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UAAttributeData AttributeData
        {
            get { return _attributeData; }
            set { _attributeData = Always.PassThroughNonNull(value, "value"); }
        }

        /// <summary>
        /// Cloning is refused, so callers must build a new instance from the descriptors and
        /// attribute data.
        /// </summary>
        public override object Clone()
        {
            throw new NotSupportedException();
        }

        #region Object Invariant

        /// <summary>
        /// Called by reflection rather than directly; the body is empty, so no state rule is
        /// enforced here.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void ObjectInvariant()
        {
        }    // ObjectInvariant

        #endregion
    }
}
