using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    partial class AEAcknowledgeConditionArguments
    {
        #region ServerDescriptor

        /// <summary>
        /// Contains the OPC server descriptor.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The value is <c>null</c>.</exception>
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [DisplayName("Server Descriptor")]
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        [BaseLib.Testing.PropertyBehavior(true)]
        public ServerDescriptor ServerDescriptor {
            get {
                return _serverDescriptor;
            }
            set {
                // A null value throws and leaves the previous descriptor in place.
                value.RequiresNotNull("value");
                _serverDescriptor = value;
            }
        }

        void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }
        bool ShouldSerializeServerDescriptor()
        {
            // This uses the descriptor's own equality, not reference identity.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        #endregion
        #region SourceDescriptor

        /// <summary>
        /// <b>SourceDescriptor</b> is used throughout OPC-A&amp;E, for browsing and for getting condition status and attributes. The value is a fully qualified name of the source (area or source), such as <b>"%MACHINE%/Area1.Area2.Source"</b>.
        /// Contains fully qualified source name.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The value is <c>null</c>.</exception>
        [Description("Contains fully qualified source name.")]
        [DisplayName("Source Descriptor")]
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        [BaseLib.Testing.PropertyBehavior(true)]
        public AENodeDescriptor SourceDescriptor {
            get {
                return _sourceDescriptor;
            }
            set {
                value.RequiresNotNull("value");
                _sourceDescriptor = value;
            }
        }

        void ResetSourceDescriptor()
        {
            SourceDescriptor = DefaultSourceDescriptor;
        }
        bool ShouldSerializeSourceDescriptor()
        {
            // DefaultSourceDescriptor returns a new instance on every call, so this only works if
            // AENodeDescriptor compares by value.
            return SourceDescriptor != DefaultSourceDescriptor;
        }

        #endregion
        #region ConditionName

        /// <summary>
        /// A condition name, identifying the condition that is being acknowledged.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The value is <c>null</c>.</exception>
        [DefaultValue(DefaultConditionName)]
        [Description("A condition name, identifying the condition that is being acknowledged.")]
        [DisplayName("Condition Name")]
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        [BaseLib.Testing.PropertyBehavior(true)]
        public string ConditionName {
            get {
                return _conditionName;
            }
            set {
                // An empty string is allowed. Only null is rejected.
                value.RequiresNotNull("value");
                _conditionName = value;
            }
        }

        #endregion
        #region Cookie

        /// <summary>
        /// A server supplied "cookie".
        /// </summary>
        [DefaultValue(0L)]
        [Description("A server supplied \"cookie\".")]
        [DisplayName("Cookie")]
        [BaseLib.Testing.PropertyBehavior(true)]
        public long Cookie { get; set; }

        #endregion
        #region AcknowledgerId

        /// <summary>
        /// A string passed in by the client, identifying who is acknowledging the condition.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The value is <c>null</c>.</exception>
        [DefaultValue(DefaultAcknowledgerId)]
        [Description("A string passed in by the client, identifying who is acknowledging the condition.")]
        [DisplayName("Acknowledger ID")]
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        [BaseLib.Testing.PropertyBehavior(true)]
        public string AcknowledgerId {
            get {
                return _acknowledgerId;
            }
            set {
                // Null throws. An empty string is accepted and kept as it is.
                value.RequiresNotNull("value");
                _acknowledgerId = value;
            }
        }

        #endregion
        #region Comment

        /// <summary>
        /// Comment string passed in by the client associated with acknowledging the condition.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The value is <c>null</c>.</exception>
        [DefaultValue(DefaultComment)]
        [Description("Comment string passed in by the client associated with acknowledging the condition.")]
        [DisplayName("Comment")]
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        [BaseLib.Testing.PropertyBehavior(true)]
        public string Comment {
            get {
                return _comment;
            }
            set {
                // Empty is the default value, so an empty comment is never written to XML.
                value.RequiresNotNull("value");
                _comment = value;
            }
        }

        #endregion
    }
}
