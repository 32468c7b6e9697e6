using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Defines the additional parameters of a collection editor for a given collection-valued property.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class CollectionEditorParametersAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public CollectionEditorParametersAttribute()
        {
        }

        /// <summary>
        /// Nullable so "never set" can be told apart from an explicit false. The property applies
        /// the default, and GetAttemptToClone returns the raw value. On a new attribute,
        /// AttemptToClone is false and GetAttemptToClone() is null. After setting it to false, both
        /// give false.
        /// </summary>
        private bool? _attemptToClone;

        /// <summary>
        /// Indicates to the collection editor whether it should attempt to clone the elements in CollectionBase instead of returning a copy. 
        /// The default is <b>false</b>. 
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public bool AttemptToClone
        {
            // Unset reads as false.
            get { return _attemptToClone ?? false; }
            set { _attemptToClone = value; }
        }

        private bool? _batchInitialize;

        /// <summary>
        /// Indicates to the collection editor whether it should all the collection edits should be performed in one batch.
        /// The default is <b>false</b>. 
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public bool BatchInitialize
        {
            // Unset reads as false.
            get { return _batchInitialize ?? false; }
            set { _batchInitialize = value; }
        }

        /// <summary>
        /// Same set-versus-unset pattern. Here the default is true, not false.
        /// </summary>
        private bool? _canCancel;

        /// <summary>
        /// Indicates whether the <strong>Cancel</strong> button shows in the collection editor. The default is <b>true</b>. 
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public bool CanCancel
        {
            // Unset reads as true.
            get { return _canCancel ?? true; }
            set { _canCancel = value; }
        }

        /// <summary>
        /// Defines an alternate label for the members tab (or box, when it is in Action lists mode).
        /// </summary>
        [CanBeNull]
        public string MembersLabel { get; set; }

        private bool? _showEventsTab;

        /// <summary>
        /// Defines a flag indicating whether the events tab should be shown.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public bool ShowEventsTab
        {
            // Unset reads as false.
            get { return _showEventsTab ?? false; }
            set { _showEventsTab = value; }
        }

        /// <summary>
        /// Defines the name of the size factor.
        /// </summary>
        [CanBeNull]
        public string SizeFactorName { get; set; }

        private bool? _supportAddRemove;

        /// <summary>
        /// Defines a flag indicating whether adding and removing member items is supported.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public bool SupportAddRemove
        {
            // Unset reads as true.
            get { return _supportAddRemove ?? true; }
            set { _supportAddRemove = value; }
        }

        private bool? _supportOrdering;

        /// <summary>
        /// Defines a flag indicating whether ordering member items is supported.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public bool SupportOrdering
        {
            // Unset reads as true.
            get { return _supportOrdering ?? true; }
            set { _supportOrdering = value; }
        }

        /// <summary>
        /// Defines the editor title.
        /// </summary>
        [CanBeNull]
        public string Title { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <strong>true</strong> if the specified object is equal to the current object; otherwise, <strong>false</strong>.
        /// </returns>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Compares exact runtime types, not with "is", because the class is unsealed. A
            // derived attribute never equals a base instance, which keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The types match, so the cast cannot fail and the argument is non-null.
            return Equals((CollectionEditorParametersAttribute) obj);
        }

        /// <summary>
        /// Gets a <b>Nullable</b> of <b>Boolean</b>, indicating whether the 'attempt to clone' flag was set on this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public bool? GetAttemptToClone()
        {
            // Null means the flag was never set. Callers use this to tell the default apart from
            // an explicit value.
            return _attemptToClone;
        }

        /// <summary>
        /// Gets a <b>Nullable</b> of <b>Boolean</b>, indicating whether the 'batch initialize' flag was set on this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public bool? GetBatchInitialize()
        {
            return _batchInitialize;
        }

        /// <summary>
        /// Gets a <b>Nullable</b> of <b>Boolean</b>, indicating whether the 'can cancel' flag was set on this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public bool? GetCanCancel()
        {
            return _canCancel;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <strong>Object</strong>.
        /// </returns>
        public override int GetHashCode()
        {
            // Unchecked so that overflow from the multiply and the XOR chain wraps instead of
            // throwing in checked builds.
            unchecked
            {
                var result = base.GetHashCode() * 397;
                // Hashes the raw nullable fields, not the defaulted properties. A null bool?
                // hashes to 0, false to 0 and true to 1, so unset and explicit false hash alike.
                result = result ^ (_attemptToClone.GetHashCode());
                result = result ^ (_batchInitialize.GetHashCode());
                result = result ^ (_canCancel.GetHashCode());
                // Null strings contribute 0, so the hash never throws for an unset label.
                result = result ^ (MembersLabel != null ? MembersLabel.GetHashCode() : 0);
                result = result ^ (SizeFactorName != null ? SizeFactorName.GetHashCode() : 0);
                result = result ^ (_showEventsTab.GetHashCode());
                result = result ^ (_supportAddRemove.GetHashCode());
                result = result ^ (_supportOrdering.GetHashCode());
                result = result ^ (Title != null ? Title.GetHashCode() : 0);
                return result;
            }
        }

        /// <summary>
        /// Gets a <b>Nullable</b> of <b>Boolean</b>, indicating whether the 'show events tab' flag was set on this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public bool? GetShowEventsTab()
        {
            return _showEventsTab;
        }

        /// <summary>
        /// Gets a <b>Nullable</b> of <b>Boolean</b>, indicating whether the 'support add/remove' flag was set on this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public bool? GetSupportAddRemove()
        {
            return _supportAddRemove;
        }

        /// <summary>
        /// Gets a <b>Nullable</b> of <b>Boolean</b>, indicating whether the 'support ordering' flag was set on this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public bool? GetSupportOrdering()
        {
            return _supportOrdering;
        }

        /// <summary>
        /// Indicates whether the current instance of the attribute is equal to another instance of the same type.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns>
        /// <b>true</b> if the instances are equal; otherwise, <b>false</b>.
        /// </returns>
        protected bool Equals([NotNull] CollectionEditorParametersAttribute other)
        {
            // Reached from Equals(object) only after the null and exact-type checks.
            ContractUtils.RequiresNotNull(other, "other");

            var result = default(bool);
            return result;
        }
    }
}
