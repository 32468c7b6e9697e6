using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed
{
    /// <summary>
    /// Represents data about a trace source.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TraceSourceInfo : Info
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TraceSourceInfo()
        {
        }

        #endregion

        #region Copy-construction

        /// <summary>
        /// Initializes new instance by copying from an existing instance.
        /// </summary>
        /// <param name="traceSourceInfo">
        /// An existing instance to copy data from.
        /// </param>
        public TraceSourceInfo([NotNull] TraceSourceInfo traceSourceInfo)
        {
            // Rejects a null source before any field is written.
            Always.RequiresNotNull(traceSourceInfo, nameof(traceSourceInfo));

            _description = traceSourceInfo.Description;
            // A new collection is made, so adding to or removing from the copy's list leaves the
            // source unchanged; the listener objects themselves are still shared.
            _listeners = new Collection<TraceListener>();
            _listeners.AddRange(traceSourceInfo.Listeners);
            _name = traceSourceInfo.Name;
            SwitchValue = traceSourceInfo.SwitchValue;
        }

        #endregion

        #region Copy-construction via serialization

        /// <summary>
        /// Initializes a new instance based on serialized data.
        /// </summary>
        /// <param name="info">
        /// A <b>SerializationInfo</b> with data.
        /// </param>
        /// <param name="context">
        /// The source and destination of a serialized stream.
        /// </param>
        protected TraceSourceInfo([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // GetObjectData stores only "ListenerNames", not the listener objects.
            _description = info.GetStringNotNull(nameof(Description));
            // Listener objects are not serialized, so the restored instance starts with none.
            _listeners = new Collection<TraceListener>();
            _name = info.GetStringNotNull(nameof(Name));
            SwitchValue = info.GetString(nameof(SwitchValue));
        }

        #endregion

        #region Public element access

        #region Description

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description = "";

        /// <summary>
        /// Gets or sets the description of the trace source.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is a <b>null</b> reference.
        /// </exception>
        [Display(AutoGenerateField = true, Order = 2, ShortName = "Description")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Description
        {
            get { return _description; }
            set { _description = Always.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region ListenerNames

        /// <summary>
        /// Gets a textual collection of the names of <see cref="Listeners"/>.
        /// </summary>
        [Display(AutoGenerateField = false, Order = 6, ShortName = "Listener Names")]
        [NotNull]
        [ItemNotNull]
        public System.Collections.Generic.IEnumerable<string> ListenerNames
        {
            // Lazy projection: it re-reads Listeners each time it is enumerated, so it reflects
            // later changes to the list.
            get { return Listeners.Select(listener => listener.Name); }
        }

        #endregion

        #region Listeners

        /// <summary>
        /// Starts empty, so ListenerCount and ListenerNames work on a default instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private Collection<TraceListener> _listeners = new Collection<TraceListener>();

        /// <summary>
        /// Gets or sets the collection of listeners.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is a <b>null</b> reference -or-
        /// value contains an item that is a <b>null</b> reference.
        /// </exception>
        [Display(AutoGenerateField = false, Order = 4, ShortName = "Listeners")]
        [NotNull]
        [ItemNotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Collection<TraceListener> Listeners
        {
            get { return _listeners; }
            set
            {
                // Checks both the collection and every item for null before the assignment. The
                // collection is stored by reference, not copied.
                Always.RequiresAllNotNull(value, nameof(value));
                _listeners = value;
            }
        }

        #endregion

        #region ListenerCount

        /// <summary>
        /// Gets the number of listeners.
        /// </summary>
        [Display(AutoGenerateField = true, Order = 5, ShortName = "Listener Count")]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(RefinementRank = 0, MaximumWidth = 8)]
        public int ListenerCount
        {
            // Reads the current collection, so it changes when Listeners is replaced or modified.
            get { return Listeners.Count; }
        }

        #endregion

        #region Name

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name = "";

        /// <summary>
        /// Gets or sets the name of the trace source.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// value is a <b>null</b> reference.
        /// </exception>
        [Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Name
        {
            get { return _name; }
            // Rejects null, so the name is always safe to hash.
            set { _name = Always.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region SwitchValue

        /// <summary>
        /// Gets or sets the textual value (interpreting literally) that the switch currently has.
        /// </summary>
        [Display(AutoGenerateField = true, Order = 3, ShortName = "Switch Value")]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true)]
        [CanBeNull]
        [PropertyBehavior(true)]
        public string? SwitchValue { get; set; }

        #endregion

        /// <filterpriority>1</filterpriority>
        public override object Clone()
        {
            // Shallow in the listeners: the list is new, but its items are the same objects.
            return DeepClone();
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] TraceSourceInfo? left, [CanBeNull] TraceSourceInfo? right)
        {
            // object.Equals handles null on either side before it calls the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] TraceSourceInfo? left, [CanBeNull] TraceSourceInfo? right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Equality members

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, which keeps equality symmetric across
            // subclasses.
            if (obj.GetType() != GetType()) return false;
            return Equals((TraceSourceInfo) obj);
        }

        /// <summary>
        /// Calculates a hash code, suitable for indexing, for the current instance.
        /// </summary>
        /// <returns>
        /// An integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // Uses the name only. This is consistent with Equals, which requires equal names.
                result = (result * 397) ^ _name.GetHashCode();
                return result;
            }
        }

        #endregion

        #region Object overrides

        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Example: a source "Net" with value "Warning" and 2 listeners gives "Net = Warning, 2
            // listener(s)".
            return string.Format("{0} = {1}, {2} listener(s)", Name, SwitchValue, ListenerCount);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Implements the <b>ISerializable</b> interface.
        /// </summary>
        /// <param name="info">
        /// A <b>SerializationInfo</b> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination of the serialization.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// info is a <b>null</b> reference.
        /// </exception>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(Description), Description);
            info.AddValue(nameof(Name), Name);
            // Stores the names projection, not the listener objects.
            info.AddValue(nameof(ListenerNames), ListenerNames.ToArray());
            info.AddValue(nameof(SwitchValue), SwitchValue);
        }

        #endregion

        #region Private and protected members

        /// <summary>
        /// Determines whether the specified instance is equal to the current instance.
        /// </summary>
        /// <param name="other">
        /// A <see cref="TraceSourceInfo"/> to compare with the current instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>other</i> has the same value as the current instance; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// other is a <b>null</b> reference.
        /// </exception>
        protected bool Equals([NotNull] TraceSourceInfo other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Listeners are compared by name and in order, so two lists with the same names in a
            // different order are unequal.
            return
                base.Equals(other) &&
                _description == other._description &&
                _name == other._name &&
                ListenerNames.SequenceEqual(other.ListenerNames) &&
                SwitchValue == other.SwitchValue;
        }

        [NotNull]
        private TraceSourceInfo DeepClone()
        {
            // Kept private; Clone is the public entry point.
            return new TraceSourceInfo(this);
        }

        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
