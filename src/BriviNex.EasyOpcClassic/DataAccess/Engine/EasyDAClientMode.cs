using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Specifies client mode parameters that apply to all EasyDAClient operations.
    /// </summary>
    /// <seealso cref="EasyDAClient.ClientMode"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDAClientMode))]
    [ComVisible(true)]
    [Description("Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.")]
    [Designable]
    [Guid("0DBCA190-7B05-4122-A10C-956F1622BBB1")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientMode))]
    [MembersFrom(typeof(_DAClientMode))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAClientMode: DAClientMode, _EasyDAClientMode, ICloneable
    {
        // default values
        private const string DefaultCaller = "";

        // instance fields
        [NotNull]
        private string _caller = DefaultCaller;

        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyDAClientMode()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientMode">
        /// Client mode to copy.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="clientMode"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientMode([NotNull] DAClientMode clientMode)
            : base(clientMode)
        {
            // This runs after base(clientMode), so the base constructor receives the argument
            // first.
            ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

            // (Nothing to do here.)
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientMode">
        /// Client mode to copy.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="clientMode"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientMode([NotNull] EasyDAClientMode clientMode)
            : this((DAClientMode)clientMode)
        {
            // The cast selects the DAClientMode overload. Without it, the call would resolve to
            // this same constructor.
            ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

            Caller = clientMode.Caller;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object holding the serialized data.
        /// </param>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> structure holding the serialization stream context.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            _caller = info.GetString("Caller");
        }

        #endregion

        /// <summary>
        /// Default parameter set.
        /// </summary>
        [NotNull]
        public static EasyDAClientMode Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();

                // A new instance on every access, so callers can modify it freely. Default ==
                // Default is true.
                return new EasyDAClientMode();
            }
        }

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="clientMode1"></param>
        /// <param name="clientMode2"></param>
        /// <returns>Returns true if the objects are equal; false otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyDAClientMode clientMode1, [CanBeNull] EasyDAClientMode clientMode2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(clientMode1, clientMode2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((clientMode1 is null) || (clientMode2 is null))
            {
                return false;
            }

            // Return true if the fields match:
            return clientMode1.Equals(clientMode2);
        }

        /// <summary>
        /// Inequality test.
        /// </summary>
        /// <param name="clientMode1"></param>
        /// <param name="clientMode2"></param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] EasyDAClientMode clientMode1, [CanBeNull] EasyDAClientMode clientMode2)
        {
            // Defined through ==, so the null handling of both operators always agrees.
            return !(clientMode1 == clientMode2);
        }

        /// <summary>
        /// Gets/sets a string that uniquely identifies an OPC client object to be used in connections.
        /// </summary>
        [Description("Infrastructure.")]
        [Browsable(false)]
        [System.ComponentModel.DefaultValue(DefaultCaller)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DataMember]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Caller
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _caller;
            }
            // Caller is never null: the setter rejects null, and the empty string is the default.
            // Unlike the hold periods, no change notification is raised here.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); _caller = value; }
        }

        /// <summary>
        /// Copies itself to another object.
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="target"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientMode target)
        {
            ContractUtils.RequiresNotNull(target, nameof(target));

            // The base state is copied before Caller, so the target matches the source in both the
            // base values and Caller.
            base.CopyTo(target);
            target.Caller = Caller;
        }


        #region Overrides of Object

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// Returns true if the objects are equal; false otherwise.
        public override bool Equals(Object obj)
        {
            // If parameter is null, we are not equal (also, derived instances cannot be equal)
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                // An exact type match keeps the comparison symmetric between base and derived
                // instances.
                return false;
            }

            // Calls the typed overload. The == operator calls it directly too, so == ignores the
            // runtime type while this method requires an exact match.
            return Equals((EasyDAClientMode)obj);
        }

        /// <summary>
        /// For a hash function for this type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="EasyDAClientMode"/>.</returns>
        public override int GetHashCode()
        {
            // Mixes the base hash with Caller. Both can change, so an instance must not be changed
            // while it is a key in a hashed collection.
            return
                base.GetHashCode() ^
                Caller.GetHashCode() ^
                0;
        }

        #endregion

        #region Implementation of ICloneable
        object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion

        #region Supplementary IObjectReference methods
        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [System.Security.SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Keyed as "Caller". Renaming the key changes the serialized form.
            info.AddValue("Caller", Caller);
        }
        #endregion

        #region _Xxx members
        string _EasyDAClientMode.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ToString();
            }
        }

        string _EasyDAClientMode.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Casting to _Parameters reaches the base interface member. Going through
                // _EasyDAClientMode would call this same property again.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }
        /// <summary>
        /// Returns the actual runtime type to COM callers.
        /// </summary>
        Type _EasyDAClientMode.GetType() { return base.GetType(); }
        #endregion


        /// <summary>
        /// Tests for equality with another instance of the same type.
        /// </summary>
        /// <param name="clientMode">The other instance to test for equality with.</param>
        /// <returns>Returns true if the objects are equal; false otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="clientMode"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyDAClientMode clientMode)
        {
            ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

            // String == is ordinal and case-sensitive, so callers that differ only in letter case
            // are not equal. The base part is compared first.
            return
                base.Equals((DAClientMode)clientMode) &&
                (Caller == clientMode.Caller) &&
                true;
        }

        #region XML serialization

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // The base elements must come first in the XML, followed by Caller, the same order
            // WriteXmlElement uses.
            base.ReadXmlElement(reader);

            // The value goes through the Caller setter, which rejects null.
            Caller = reader.ReadElementStringNonNull("Caller", XmlNs);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Caller is written every time, even when empty, so the reader always finds the
            // element.
            writer.WriteElementString("Caller", XmlNs, Caller);
        }
        #endregion

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        [NotNull]
        private EasyDAClientMode Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();
            // The result is always exactly EasyDAClientMode, even when this instance is derived.
            return new EasyDAClientMode(this);
        }


        [System.Diagnostics.Contracts.ContractInvariantMethod()]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Mirrors the non-null rule enforced by the Caller setter.
            System.Diagnostics.Contracts.Contract.Invariant(_caller != null);
        }
    }
}
