using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    partial class AEAcknowledgeConditionArguments
    {
        #region Overrides of OperationArguments

        /// <summary>
        /// Tests whether this instance is "equal" to another one in the sense of custom equality of
        /// <see cref="AEAcknowledgeConditionArguments"/> instances, which is different from
        /// simple memberwise equality that is provided by the base <c>Equals()</c> method.
        /// </summary>
        /// <seealso cref="BriviNex.BaseLib.OperationModel.OperationArguments"/>
        /// <param name="other">An instance to compare with this instance.</param>
        public bool Equals([CanBeNull] AEAcknowledgeConditionArguments other)
        {
            // Rejecting null here also keeps the == operator from looping when this is called
            // through it.
            if (other is null)
                return false;

            // All seven fields take part, and they must stay in step with GetHashCode,
            // GetObjectData, the XML methods and the copy constructor.
            return
                base.Equals(other) &&
                other.ServerDescriptor == ServerDescriptor &&
                other.SourceDescriptor == SourceDescriptor &&
                other.ConditionName == ConditionName &&
                other.ActiveTime == ActiveTime &&
                other.Cookie == Cookie &&
                other.AcknowledgerId == AcknowledgerId &&
                other.Comment == Comment;
        }

        #endregion
        #region Overrides of (System.)Object

        /// <summary>
        /// Tests whether the specified object is "equal" to this instance in the sense of <see cref="Equals(AEAcknowledgeConditionArguments)"/>.
        /// </summary>
        /// <seealso cref="Equals(AEAcknowledgeConditionArguments)" />
        /// <param name="obj">An object to compare with this instance.</param>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so an instance of a derived type is never equal to
            // this one.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (AEAcknowledgeConditionArguments)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code of this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Every field used by Equals is mixed in, so equal instances hash alike. Because XOR
            // is used, two fields with equal hashes cancel each other out. The trailing "^ 0" has
            // no effect.
            return
                base.GetHashCode() ^
                ServerDescriptor.GetHashCode() ^
                SourceDescriptor.GetHashCode() ^
                ConditionName.GetHashCode() ^
                ActiveTime.GetHashCode() ^
                Cookie.GetHashCode() ^
                AcknowledgerId.GetHashCode() ^
                Comment.GetHashCode() ^ 0;
        }

        #endregion
        #region Implementation of ICloneable

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>The copy of this object.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion
        #region Implementation of ISerializable

        /// <summary>
        /// Serialization method called by .NET
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This check must come first, because the base call would otherwise run with a null
            // info.
            info.RequiresNotNull("info");

            base.GetObjectData(info, context);

            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("SourceDescriptor", SourceDescriptor);
            info.AddValue("ConditionName", ConditionName);
            // The time is written in round-trip form to keep its Kind. The constructor reads it
            // back with the matching method.
            info.AddRoundtripValue("ActiveTime", ActiveTime);
            info.AddValue("Cookie", Cookie);
            info.AddValue("AcknowledgerId", AcknowledgerId);
            info.AddValue("Comment", Comment);
        }

        #endregion
        #region XML Serialization

        /// Implementation of the XML serialization.
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // Call base method
            base.ReadXmlElement(reader);

            // The elements are read in the same order WriteXmlElement writes them, and a missing
            // element takes its default. Changing the order on only one side breaks reading.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs, DefaultServerDescriptor);
            SourceDescriptor = reader.DeserializeWithDefault<AENodeDescriptor>("SourceDescriptor", XmlNs, DefaultSourceDescriptor);
            ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, DefaultConditionName);
            // A missing element gives DateTime.MinValue, not DefaultActiveTime. That value still
            // goes through the ActiveTime setter checks.
            ActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, System.DateTime.MinValue);
            Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0L);
            AcknowledgerId = reader.ReadElementContentAsStringWithDefault("AcknowledgerId", XmlNs, DefaultAcknowledgerId);
            Comment = reader.ReadElementContentAsStringWithDefault("Comment", XmlNs, DefaultComment);
        }

        /// Implementation of the XML serialization.
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Call base method
            base.WriteXmlElement(writer);

            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault("SourceDescriptor", XmlNs, SourceDescriptor, DefaultSourceDescriptor);
            writer.WriteElementStringWithDefault("ConditionName", XmlNs, ConditionName, DefaultConditionName);
            // This is skipped when the value equals DateTime.MinValue. That must match the default
            // used when reading, or the value will not round-trip.
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, ActiveTime, System.DateTime.MinValue);
            writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0L);
            writer.WriteElementStringWithDefault("AcknowledgerId", XmlNs, AcknowledgerId, DefaultAcknowledgerId);
            writer.WriteElementStringWithDefault("Comment", XmlNs, Comment, DefaultComment);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs { get { return ObjectUtilities.DataContractStaticNamespace<AEAcknowledgeConditionArguments>(this); } }

        #endregion
        #region Helper methods

        [NotNull]
        private AEAcknowledgeConditionArguments DeepClone()
        {
            // This is as deep as the copy constructor makes it: the descriptors are assigned, not
            // duplicated.
            return new AEAcknowledgeConditionArguments(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
