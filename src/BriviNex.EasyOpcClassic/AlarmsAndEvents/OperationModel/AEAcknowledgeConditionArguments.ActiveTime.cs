using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    partial class AEAcknowledgeConditionArguments
    {
        #region Private static properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static System.DateTime DefaultActiveTimeLocal { get { return DefaultActiveTime.ToLocalTimePreservingLimits(); } }

        #endregion
        #region ActiveTime

        /// <summary>
        /// <b>ActiveTime</b> is used in OPC-A&amp;E condition acknowledgment, as part of the qualified condition name.
        /// An active time corresponding to the source and condition name pair. In UTC.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The value is not a valid <c>DateTime</c>.</exception>
        /// <exception cref="System.ArgumentException">The value has <see cref="DateTimeKind.Local"/> as the <see cref="P:System.DateTime.Kind"/> property.</exception>
        [Description("An active time corresponding to the Source and Condition Name pair. In UTC.")]
        [DisplayName("Active Time")]
        [BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(System.ArgumentException))]
        [BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(System.ArgumentException))]
        [BaseLib.Testing.PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public System.DateTime ActiveTime {
            get {
                // The stored value is always UTC-normalised, because every path that writes it
                // goes through the setter below.
                return _activeTime;
            }
            set {
                // A Local or normal Unspecified kind is rejected here. Only UTC values and the
                // boundary values pass.
                AEUtilities.ValidateTime(value, "value");
                _activeTime = value;
            }
        }

        /// <summary>
        /// This is found by name by the designer's reset command, which is why it is private and
        /// has no callers in the shown code.
        /// </summary>
        private void ResetActiveTime()
        {
            ActiveTime = DefaultActiveTime;
        }
        private bool ShouldSerializeActiveTime()
        {
            // The comparison is against the UTC minimum, which the parameterless constructor
            // also sets, so a default-constructed instance counts as default.
            return ActiveTime != DefaultActiveTime;
        }

        #endregion
        #region ActiveTimeDouble

        /// <summary>
        /// An active time corresponding to the source and condition name pair. In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("An active time corresponding to the Source and Condition Name pair. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        [BaseLib.Testing.PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public double ActiveTimeDouble {
            get {
                // OLE dates cover a narrower range than DateTime, and ToOADate throws for values
                // it cannot represent.
                return ActiveTime.ToOADate();
            }
            set {
                // FromOADate returns an Unspecified kind, which the ActiveTime setter rejects, so
                // the value is marked as UTC before it is set.
                ActiveTime = System.DateTime.SpecifyKind(System.DateTime.FromOADate(value), DateTimeKind.Utc);
            }
        }

        private void ResetActiveTimeDouble()
        {
            ActiveTime = DefaultActiveTime;
        }
        private bool ShouldSerializeActiveTimeDouble()
        {
            return ActiveTime != DefaultActiveTime;
        }

        #endregion
        #region ActiveTimeLocal

        /// <summary>
        /// <b>ActiveTime</b> is used in OPC-A&amp;E condition acknowledgment, as part of the qualified condition name.
        /// An active time corresponding to the source and condition name pair. In local time.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The value is not a valid <c>DateTime</c>.</exception>
        /// <exception cref="System.ArgumentException">The value has <see cref="DateTimeKind.Utc"/> as the <see cref="P:System.DateTime.Kind"/> property.</exception>
        [Description("An active time corresponding to the Source and Condition Name pair. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Local")]
        [IgnoreDataMember]
        [BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(System.ArgumentException))]
        [BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(System.ArgumentException))]
        [BaseLib.Testing.PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public System.DateTime ActiveTimeLocal {
            get {
                // The limit-preserving conversion keeps MinValue and MaxValue as they are instead
                // of shifting them by the UTC offset, which could overflow.
                return ActiveTime.ToLocalTimePreservingLimits();
            }
            set {
                // Only local or boundary values are accepted here, the mirror image of the UTC
                // setter.
                AEUtilities.ValidateTimeLocal(value, "value");
                ActiveTime = value.ToUniversalTimePreservingLimits();
            }
        }

        private void ResetActiveTimeLocal()
        {
            // The default is stored in UTC, and setting its local form converts it back to the
            // same UTC value.
            ActiveTimeLocal = DefaultActiveTimeLocal;
        }
        private bool ShouldSerializeActiveTimeLocal()
        {
            return ActiveTimeLocal != DefaultActiveTimeLocal;
        }

        #endregion
        #region ActiveTimeLocalDouble

        /// <summary>
        /// An active time corresponding to the source and condition name pair. In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("An active time corresponding to the Source and Condition Name pair. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        [BaseLib.Testing.PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public double ActiveTimeLocalDouble {
            get {
                return ActiveTimeLocal.ToOADate();
            }
            set {
                // The double is taken as local time, unlike ActiveTimeDouble, which is taken as
                // UTC.
                ActiveTimeLocal = System.DateTime.SpecifyKind(System.DateTime.FromOADate(value), DateTimeKind.Local);
            }
        }

        private void ResetActiveTimeLocalDouble()
        {
            ActiveTimeLocal = DefaultActiveTimeLocal;
        }
        private bool ShouldSerializeActiveTimeLocalDouble()
        {
            return ActiveTimeLocal != DefaultActiveTimeLocal;
        }

        #endregion
    }
}
