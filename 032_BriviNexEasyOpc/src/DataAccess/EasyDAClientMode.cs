using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpcRaw.DataAccess;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    ///   Holds various client-mode properties.
    /// </summary>
    [DesignableAttribute]

    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute(typeof (EasyDAClientMode))]

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]

    public class EasyDAClientMode : DAClientMode
    {
        #region Private constants

        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientMode";

        #endregion

        #region Constructors, Creators and Duplicators

        /// <summary>
        ///   Initializes a new instance of the <see cref="EasyDAClientMode"/> class.
        /// </summary>
        public EasyDAClientMode()
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EasyDAClientMode"/> class.
        /// </summary>
        /// <param name="clientMode">A source object to initialize members with.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientMode([NotNull] EasyDAClientMode clientMode)
            : base(clientMode)
        {
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EasyDAClientMode"/> class.
        /// </summary>
        /// <param name="info">A serialization info object to initialize this instance from.</param>
        /// <param name="context">A serialization context to use.</param> 
        /// <remarks>
        /// This constructor is needed for proper binary serialization.
        /// http://msdn.microsoft.com/en-gb/library/ty01x675.aspx
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            this.Caller = info.GetString("Caller");
        }

        /// <summary>
        /// Internal, so only this assembly can wrap an existing raw object; the base class receives
        /// and stores it.
        /// </summary>
        internal EasyDAClientMode([NotNull] IRawEasyDAClientMode raw)
            : base(raw)
        {
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        #endregion

        #region Default

        /// <summary>
        ///   Gets the default instance of this class.
        /// </summary>
        /// <value>
        ///   The default instance of this class with all members assigned to their default values.
        /// </value>
        [NotNull]
        public static EasyDAClientMode Default
        {
            // As with the hold periods, every call returns a new object, so changing the result
            // never changes the defaults seen by others.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();

                return new EasyDAClientMode();
            }
        }

        #endregion

        #region Operators

        /// <summary>
        ///   Determines whether two specified instances of this class are equal.
        /// </summary>
        /// <param name="clientMode1">The first instance to compare.</param>
        /// <param name="clientMode2">The second instance to compare.</param>
        /// <returns>
        ///   <c>true</c> if the two instances are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAClientMode clientMode1, [CanBeNull] EasyDAClientMode clientMode2)
        {
            if (ReferenceEquals(clientMode1, clientMode2))
            {
                return true;
            }
            // Exactly one null side means unequal; this keeps Equals from being called on a null
            // reference.
            if (ReferenceEquals(clientMode1, null) || ReferenceEquals(clientMode2, null))
            {
                return false;
            }
            return clientMode1.Equals(clientMode2);
        }

        /// <summary>
        ///   Determines whether two specified instances of this class are not equal.
        /// </summary>
        /// <param name="clientMode1">The first instance to compare.</param>
        /// <param name="clientMode2">The second instance to compare.</param>
        /// <returns>
        ///   <c>true</c> if the two instances are not equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAClientMode clientMode1, [CanBeNull] EasyDAClientMode clientMode2)
        {
            return !(clientMode1 == clientMode2);
        }

        #endregion

        #region ISerializable methods

        /// <summary>
        ///   Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base fields are written first and Caller is added under its own key; the name
            // "Caller" must not clash with any key the base class writes.
            base.GetObjectData(info, context);
            info.AddValue("Caller", this.Caller);
        }

        #endregion

        #region Public properties

        /// <summary>
        ///   Gets or sets the name of the calling program or component. Intended for statistics or auditing purposes.
        /// </summary>
        /// <value>
        ///   A string.
        /// </value>
        [Browsable(false)]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string Caller
        {
            // Never returns null, so Equals and GetHashCode can use Caller without a null check.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return this.Raw.Caller;
            }
            set
            {
                // Null is rejected here, which keeps the non-null getter contract true.
                ContractUtils.RequiresNotNull(value, "value");
                this.Raw.Caller = value;
            }
        }

        #endregion

        #region CopyTo

        /// <summary>
        ///   Copies all members to target object.
        /// </summary>
        /// <param name="target">The object to which to copy all members.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientMode target)
        {
            ContractUtils.RequiresNotNull(target, "target");
            // Only Caller is set here; the fields defined by the base class are not copied by this
            // method.
            target.Caller = this.Caller;
        }

        #endregion

        #region Overrides of Object

        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || base.GetType() != obj.GetType())
            {
                return false;
            }
            // The exact type test above makes this cast always succeed.
            return this.MembersEqual((EasyDAClientMode)obj);
        }

        public override int GetHashCode()
        {
            // Combines the base hash with Caller's. String hashing is ordinal, which matches the
            // ordinal == comparison in MembersEqual.
            return (base.GetHashCode() ^ this.Caller.GetHashCode());
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The base class calls this to create the raw object, so the type it creates must
        /// implement IRawEasyDAClientMode, or the casts in Raw and DefaultRaw throw.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        [NotNull]
        protected override IRawDAClientMode CreateRaw()
        {
            ContractUtils.EnsuresNotNullResult<IRawDAClientMode>();
            return Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientMode>(RawTypeName);
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] EasyDAClientMode clientMode)
        {
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
            // The base members are compared first, and Caller is compared only when they already
            // match.
            return (base.MembersEqual(clientMode)) && (clientMode.Caller == this.Caller);
        }

        /// <summary>
        /// The cast relies on the base default raw also having been created through CreateRaw.
        /// </summary>
        [NotNull]
        private IRawEasyDAClientMode DefaultRaw
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IRawEasyDAClientMode>();
                return (IRawEasyDAClientMode)base.DefaultRaw;
            }
        }

        protected void ResetCaller()
        {
            // Restores the value that a freshly created raw object reports for Caller.
            this.Caller = this.DefaultRaw.Caller;
        }

        protected bool ShouldSerializeCaller()
        {
            // Returns false while Caller equals the default, so the designer writes it out only
            // when it has been changed.
            return this.Caller != this.DefaultRaw.Caller;
        }

        /// <summary>
        /// Typed view of the base raw object; every Caller read and write goes through it.
        /// </summary>
        [NotNull]
        private IRawEasyDAClientMode Raw
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IRawEasyDAClientMode>();
                return (IRawEasyDAClientMode)this.RawGetter();
            }
        }

        #endregion

        #region Object invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
