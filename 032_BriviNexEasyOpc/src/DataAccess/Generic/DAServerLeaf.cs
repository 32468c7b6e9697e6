/*
 * Adds a typed layer for values of type T over the untyped DAServerLeaf. The typed value
 * properties cast to and from the object-valued ReadValue and WriteValue, and CheckValue rejects
 * any non-null value that is not a T. NewLeafReadEventArgs and NewLeafWriteEventArgs wrap value,
 * timestamp and quality in a DAVtq<T> inside the chosen argument types. RaiseRead and RaiseWrite
 * then hand those arguments first to the base event and then to the typed handlers kept in two
 * private delegate fields. DAServerLeaf<T> fills both argument slots with DALeafReadEventArgs<T>
 * and DALeafWriteEventArgs<T>.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <exclude/>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    public class DAServerLeaf<T, TLeafReadEventArgs, TLeafWriteEventArgs> : DAServerLeaf
        where TLeafReadEventArgs : DALeafReadEventArgs, new()
        where TLeafWriteEventArgs : DALeafWriteEventArgs, new()
    {
        #region Constructors

        /// <summary>
        ///   
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf()
            : this("")
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name)
            : this(name, DefaultAccessRights)
        {
            // Runs only after the chained constructors, including the base one, have received the
            // name, so for a null name the two-argument constructor's check fires first unless the
            // base constructor fails earlier.
            ContractUtils.RequiresNotNull(name, nameof(name));
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
            : base(name, DefaultCanonicalDataType, accessRights)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(accessRights, nameof(accessRights));
        }

        #endregion

        #region Public Static Members

        /// <summary>
        ///   Default canonical data type.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static VarType DefaultCanonicalDataType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                return default(VarType);
            }
        }

        /// <summary>
        ///   Default leaf value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        [CanBeNull]
        public static T DefaultValue => default(T);

        /// <summary>
        ///   Data type of the leaf values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        [NotNull]
        public static Type ValueType
        {
            // Gives the runtime type behind T, e.g. typeof(int) for DAServerLeaf<int>;
            // DeclarationString and IsClsCompliant both read it.
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
                return typeof(T);
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        ///   Canonical data type.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [TypeConverter(typeof(TypeConverter)), NotNull]
        public new VarType CanonicalDataType
        {
            // Declared with new, so it hides rather than overrides the base property: code holding
            // the leaf as a DAServerLeaf uses base.CanonicalDataType, never this accessor pair.
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                return default(VarType);
            }
            // Only checks the argument for null, and no field or base property is assigned here;
            // ResetCanonicalDataType writes base.CanonicalDataType directly.
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        ///   Declaration string.
        /// </summary>
        public override string DeclarationString =>
            string.Format(CultureInfo.CurrentCulture, "{0}: {1}", Name, ValueType.Name);

        /// <summary>
        ///   Indicates whether the leaf is CLS-compliant.
        /// </summary>
        public override bool IsClsCompliant => Cls.IsClsType(ValueType);

        /// <summary>
        ///   The leaf value seen by OPC reads.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object ReadValue
        {
            // Adds no logic over the base; the attributes hide the untyped value from the property
            // grid and from designer code, leaving TypedReadValue as the visible form.
            get { return base.ReadValue; }
            set { base.ReadValue = value; }
        }

        /// <summary>
        ///   The typed leaf value seen by OPC reads.
        /// </summary>
        [Category("Online")]
        [Description("The typed leaf value seen by OPC reads.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public new T TypedReadValue
        {
            // Unboxes the stored object: for T = int a stored 5 comes back as 5, a stored null
            // throws NullReferenceException and a value of another type throws
            // InvalidCastException; for T = string a null comes back as null.
            get { return (T) ReadValue; }
            // Boxes value types and goes through the ReadValue override, so the base setter does
            // the storing.
            set { ReadValue = value; }
        }

        /// <summary>
        ///   The typed leaf value modified by OPC writes.
        /// </summary>
        [Category("Online")]
        [Description("The typed leaf value modified by OPC writes.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public new T TypedWriteValue
        {
            // Same casting rules as TypedReadValue, applied to the value that OPC writes change.
            get { return (T) WriteValue; }
            set { WriteValue = value; }
        }

        /// <summary>
        ///   The leaf value modified by OPC writes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object WriteValue
        {
            get { return base.WriteValue; }
            set { base.WriteValue = value; }
        }

        /// <summary>
        ///   Raised to obtain the typed OPC read data.
        /// </summary>
        [Description("Raised to obtain the typed OPC read data.")]
        public new event EventHandler<TLeafReadEventArgs> Read
        {
            // Adds a handler without a lock: it combines the handler with the delegate last seen
            // in _readEvent and publishes the result only if the field still holds that delegate,
            // retrying with the newer value when another thread changed it in between.
            add
            {
                EventHandler<TLeafReadEventArgs> previousHandler;
                EventHandler<TLeafReadEventArgs> currentHandler = _readEvent;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<TLeafReadEventArgs> combinedHandler = (EventHandler<TLeafReadEventArgs>)
                        Delegate.Combine(previousHandler, value);
                    // CompareExchange returns what the field held before the attempt; a result
                    // equal to previousHandler means the swap happened and the loop ends, anything
                    // else becomes the next base to combine with.
                    currentHandler = Interlocked.CompareExchange(ref _readEvent, combinedHandler, previousHandler);
                } while (currentHandler != previousHandler);
            }
            // Same retry loop with Delegate.Remove, which leaves the list unchanged when the
            // handler was never added and yields null when the last handler goes, so RaiseRead
            // then invokes nothing typed.
            remove
            {
                EventHandler<TLeafReadEventArgs> previousHandler;
                EventHandler<TLeafReadEventArgs> currentHandler = _readEvent;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<TLeafReadEventArgs> updatedHandler = (EventHandler<TLeafReadEventArgs>)
                        Delegate.Remove(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _readEvent, updatedHandler, previousHandler);
                } while (currentHandler != previousHandler);
            }
        }

        /// <summary>
        ///   Raised to provide the typed OPC write data.
        /// </summary>
        [Description("Raised to provide the typed OPC write data.")]
        public new event EventHandler<TLeafWriteEventArgs> Write
        {
            // Mirrors the Read accessors for _writeEvent, with the same compare-and-swap retry.
            add
            {
                EventHandler<TLeafWriteEventArgs> previousHandler;
                EventHandler<TLeafWriteEventArgs> currentHandler = _writeEvent;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<TLeafWriteEventArgs> combinedHandler = (EventHandler<TLeafWriteEventArgs>)
                        Delegate.Combine(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _writeEvent, combinedHandler, previousHandler);
                } while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler<TLeafWriteEventArgs> previousHandler;
                EventHandler<TLeafWriteEventArgs> currentHandler = _writeEvent;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<TLeafWriteEventArgs> updatedHandler = (EventHandler<TLeafWriteEventArgs>)
                        Delegate.Remove(previousHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _writeEvent, updatedHandler, previousHandler);
                } while (currentHandler != previousHandler);
            }
        }

        #endregion

        #region Protected members

        /// <summary>
        /// The component model finds ResetX and ShouldSerializeX methods by name, even when
        /// non-public, and uses them for the property grid's reset command and to decide whether
        /// designer code writes the property.
        /// </summary>
        protected void ResetCanonicalDataType()
        {
            // Writes the base property directly, bypassing the hiding CanonicalDataType declared
            // above.
            base.CanonicalDataType = DefaultCanonicalDataType;
        }

        protected bool ShouldSerializeCanonicalDataType()
        {
            // Here CanonicalDataType resolves to this class's hiding getter, not to the base
            // property written by ResetCanonicalDataType.
            return CanonicalDataType != DefaultCanonicalDataType;
        }

        protected void ResetTypedReadValue()
        {
            // default(T) gives 0 for int, false for bool and null for string.
            TypedReadValue = DefaultValue;
        }

        protected bool ShouldSerializeTypedReadValue()
        {
            // Designer code gets the value only when it differs from default(T); for T = bool,
            // false is left out and true is written.
            return !ObjectUtilities.VirtualEquals(TypedReadValue, DefaultValue);
        }

        protected void ResetTypedWriteValue()
        {
            TypedWriteValue = DefaultValue;
        }

        protected bool ShouldSerializeTypedWriteValue()
        {
            return !ObjectUtilities.VirtualEquals(TypedWriteValue, DefaultValue);
        }

        #endregion

        #region Overriden Members

        /// <seealso cref="DAServerLeaf.CheckCanonicalDataType"/>
        protected override void CheckCanonicalDataType(VarType canonicalDataType)
        {
            // The base checks run first, so either level can reject the type with an exception.
            base.CheckCanonicalDataType(canonicalDataType);

            // A false answer from the virtual IsCompatibleDataType becomes an ArgumentException
            // naming canonicalDataType.
            if (!IsCompatibleDataType(canonicalDataType))
            {
                throw new ArgumentException(Resource1.DAServerLeaf_CheckCanonicalDataType_Incompatible,
                    nameof(canonicalDataType));
            }
        }

        /// <seealso cref="DAServerLeaf.CheckValue"/>
        protected override void CheckValue(object value)
        {
            base.CheckValue(value);

            // Null passes even for a value-type T; for T = int a boxed 5 passes, while the string
            // "5" or a boxed long 5 throws, since the is test does no conversion.
            if ((value != null) && !(value  is T))
            {
                throw new ArgumentException(Resource1.DAServerLeaf_CheckValue_IncompatibleType, nameof(value));
            }
        }

        /// <summary>
        ///   Determines whether the specified data type is compatible with type T.
        /// </summary>
        protected virtual bool IsCompatibleDataType([NotNull] VarType dataType)
        {
            ContractUtils.RequiresNotNull(dataType, nameof(dataType));

            // The answer at this level is false for every type; a derived class widens the
            // accepted set by overriding.
            return false;
        }

        /// <seealso cref="DAServerLeaf.NewLeafReadEventArgs"/>
        protected override DALeafReadEventArgs NewLeafReadEventArgs(object value, DateTime timestamp,
            DAQuality quality, int errorCode)
        {
            // The cast throws NullReferenceException for a null value when T is a value type, and
            // InvalidCastException for a value of another type.
            var typedValue = (T) value;
            var vtq = new DAVtq<T>(typedValue, timestamp, quality);
            // The new() constraint lets the argument object be created here; Vtq and ErrorCode are
            // then set through the initializer, which is why argument classes used here need a
            // parameterless constructor.
            var result = new TLeafReadEventArgs {Vtq = vtq, ErrorCode = errorCode};
            return result;
        }

        /// <seealso cref="DAServerLeaf.NewLeafWriteEventArgs"/>
        protected override DALeafWriteEventArgs NewLeafWriteEventArgs(object value, bool timestampPresent,
            DateTime timestamp, bool qualityPresent,
            DAQuality quality, int errorCode)
        {
            var typedValue = (T) value;
            var vtq = new DAVtq<T>(typedValue, timestamp, quality);
            // The Vtq always carries a timestamp and a quality; TimestampPresent and
            // QualityPresent record whether the writer actually supplied them.
            var result = new TLeafWriteEventArgs
            {
                Vtq = vtq,
                TimestampPresent = timestampPresent,
                QualityPresent = qualityPresent,
                ErrorCode = errorCode
            };
            return result;
        }

        /// <seealso cref="DAServerLeaf.RaiseRead"/>
        protected override void RaiseRead(DALeafReadEventArgs e)
        {
            // Handlers of the untyped base event run before the typed handlers, and both see the
            // same argument object.
            base.RaiseRead(e);

            // Copying the field first means a handler removed by another thread between the null
            // test and the call cannot leave the invocation on a null delegate.
            var localEvent = _readEvent;
            // The cast holds for arguments made by NewLeafReadEventArgs above; an argument of
            // another type throws InvalidCastException.
            localEvent?.Invoke(this, (TLeafReadEventArgs) e);
        }

        /// <seealso cref="DAServerLeaf.RaiseWrite"/>
        protected override void RaiseWrite(DALeafWriteEventArgs e)
        {
            base.RaiseWrite(e);

            // Same order and snapshot for writes: base handlers first, then typed handlers read
            // from a local copy of _writeEvent.
            var localEvent = _writeEvent;
            localEvent?.Invoke(this, (TLeafWriteEventArgs) e);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Handlers are left out of runtime serialization, so a deserialized leaf starts with no
        /// typed subscribers.
        /// </summary>
        [NonSerialized]
        private EventHandler<TLeafReadEventArgs> _readEvent;

        [NonSerialized]
        private EventHandler<TLeafWriteEventArgs> _writeEvent;

        #endregion
    }

    /// <exclude/>
    [ComVisible(false)]
    public class DAServerLeaf<T> : DAServerLeaf<T, DALeafReadEventArgs<T>, DALeafWriteEventArgs<T>>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf()
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name)
            : base(name)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
            : base(name, accessRights)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(accessRights, nameof(accessRights));
        }

        #endregion
    }
}
