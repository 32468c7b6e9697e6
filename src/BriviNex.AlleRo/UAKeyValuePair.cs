/*
 * Holds one key/value pair where the key is a UAQualifiedName that is kept non-null and the value
 * is any object. The pair and copying constructors copy the key through the UAQualifiedName copy
 * constructor and pass the value through ObjectUtilities.WeakClone, and Clone reuses that copying
 * path. Equality requires equal keys (by ==) and equal values (by object.Equals), while the hash
 * code comes from the key alone, so equal pairs always hash alike. The default key is
 * UAQualifiedName.Null, and ResetKey and ShouldSerializeKey use that same value as the key's
 * default for designers and serializers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Provides an OPC UA key value pair.
    /// </summary>
    [Serializable, ClassInterface(ClassInterfaceType.None), ComVisible(true),
     ComDefaultInterface(typeof(_UAKeyValuePair)), Guid("3C740834-CD69-42E4-BA7F-482BA13712C0"),
     TypeConverter(typeof(ExpandableObjectConverter)), Designable, Instances(typeof(UAKeyValuePair))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("OPC-UA Key Value Pair")]
    [Description("Provides an OPC UA key value pair.")]
    public sealed class UAKeyValuePair : Info, _UAKeyValuePair
    {
        #region Public constructors and destructors

        /// <summary>
        /// Constructor from a standard <see cref="KeyValuePair{T,T2}"/>.
        /// </summary>
        /// <remarks>
        /// The <see cref="Value"/> is cloned when the object is constructed.
        /// </remarks>
        public UAKeyValuePair(KeyValuePair<UAQualifiedName, object> keyValuePair)
            : this(new UAQualifiedName(keyValuePair.Key), ObjectUtilities.WeakClone(keyValuePair.Value))
        {
        }


        /// <summary>
        /// <c>(UAQualifiedName, Object)</c> constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="key"/> is a <c>null</c> reference.</exception>
        public UAKeyValuePair([NotNull] UAQualifiedName key, [CanBeNull] object value)
        {
            // The check runs before anything is stored, so a null key throws ArgumentNullException
            // and leaves _key untouched, which keeps the invariant tested in ObjectInvariant.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(key, nameof(key));
            _key = key;
            // The value is stored exactly as given, with no cloning; only the KeyValuePair and
            // copying constructors clone it.
            this.Value = value;
        }

        /// <summary>
        /// Copying constructor
        /// </summary>
        public UAKeyValuePair([NotNull] UAKeyValuePair keyValuePair)
            : this(new UAQualifiedName(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(keyValuePair, nameof(keyValuePair)).Key),
                ObjectUtilities.WeakClone(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(keyValuePair, nameof(keyValuePair)).Value))
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAKeyValuePair()
            : this(UAQualifiedName.Null, null)
        {
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Implements the equality (<c>==</c>) operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAKeyValuePair left, [CanBeNull] UAKeyValuePair right)
        {
            // With two arguments this resolves to the static object.Equals, which returns true for
            // two nulls and false when only one side is null. Otherwise it calls the overridden
            // Equals(object), so the operator never dereferences a null operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the inequality (<c>!=</c>) operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAKeyValuePair left, [CanBeNull] UAKeyValuePair right)
        {
            // Negates the same static object.Equals path, so null operands are handled the same
            // way as in the equality operator.
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// The key of the value.
        /// </summary>
        [Description("The key of the value.")]
        [DisplayName("Key")]
        [PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException))]
        public UAQualifiedName Key
        {
            get { return _key; }
            set
            {
                // Uses the same null rule as the constructor; the InvalidValue attribute on this
                // property expects this ArgumentNullException.
                BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));
                _key = value;
            }
        }

        /// <summary>
        /// The value associated with the key.
        /// </summary>
        [Description("The value associated with the key.")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        public object Value { get; set; }

        #region Public override (and Equals) methods

        /// <summary>
        /// Returns a value indicating whether the object given as an argument equals this object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Reference identity is a quick exit that skips comparing the key and value.
            if ((object) this == obj) return true;
            // The class is sealed, so this exact type check rejects every object that is not a
            // UAKeyValuePair before the cast below.
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((UAKeyValuePair) obj);
        }

        #endregion

        #region Public override methods

        /// <summary>
        /// Returns a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the key feeds the hash, so changing Value never changes it, and pairs that
            // differ only in Value share one hash code.
            return this.Key.GetHashCode();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the Value property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        [Description("Sets the value associated with the key.")]
        public void SetValue(object value)
        {
            // Has the same effect as assigning Value directly, with no validation and no cloning.
            this.Value = value;
        }

        #endregion

        #region Public override methods

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        public override string ToString()
        {
            // A null Value renders as empty text, so the result ends in ": " with nothing after
            // it.
            return $"{this.Key}: {this.Value}";
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // The copy gets a new UAQualifiedName built from this key and a WeakClone of this
            // value, both produced through the copying constructor.
            return this.DeepClone();
        }

        #endregion

        #region _UAKeyValuePair Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAKeyValuePair.DisplayString
        {
            // COM clients see the same text that ToString produces.
            get { return this.ToString(); }
        }

        Type _UAKeyValuePair.GetType()
        {
            return this.GetType();
        }


        #endregion

        #region Other private methods

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        [NotNull]
        private UAKeyValuePair DeepClone()
        {
            // Reuses the copying constructor, so the clone follows the same key-copy and WeakClone
            // rules as any other copy.
            return new UAKeyValuePair(this);
        }


        /// <summary>
        /// Returns a value indicating whether the object given as an argument equals this object.
        /// </summary>
        private bool Equals([NotNull] UAKeyValuePair other)
        {
            // Keys are compared with UAQualifiedName's == operator. object.Equals treats two null
            // values as equal and otherwise calls the value's own Equals, so boxed 5 equals boxed
            // 5, but two distinct arrays with the same contents are unequal because arrays compare
            // by reference.
            return this.Key == other.Key && object.Equals(this.Value, other.Value);
        }

        // Nothing in this class calls this method; UsedImplicitly tells analysis tools that it is
        // reached by other means.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor and the Key setter reject null, so this invariant holds after each
            // public operation.
            BriviNex.BaseLib.Diagnostics.Check.Invariant(_key != null);
        }

        #endregion

        private void ResetKey()
        {
            // Restores the key that the default constructor uses. The assignment goes through the
            // setter, so the null check still applies.
            this.Key = UAQualifiedName.Null;
        }

        private bool ShouldSerializeKey()
        {
            // The key is written only when it is not the null qualified name, so a pair with the
            // default key omits the Key property when serialized.
            return !this.Key.IsNull;
        }

        #region Fields

        /// <summary>
        /// <see cref="Key"/> property support.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQualifiedName _key;

        #endregion
    }
}
