namespace BriviNex.EasyOpc.DataAccess.Generic
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml.Serialization;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.EasyOpc.DataAccess.Utilities;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    ///  Arguments of the <see cref="BriviNex.EasyOpc.DataAccess.EasyDAClientBase.ItemChanged"/> event.
    /// </summary>
    /// <typeparam name="T">
    ///  The type of value.
    /// </typeparam>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyDAItemChangedEventArgs<T> : EasyDAItemChangedEventArgs
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="EasyDAItemChangedEventArgs{T}"/> class.
        /// </summary> 
        /// <remarks>
        ///  This constructor should generally not be used directly. It is here to support the Serializable pattern and is made
        ///  public to support a "container" custom objects.
        /// </remarks>
        public EasyDAItemChangedEventArgs()
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="EasyDAItemChangedEventArgs{T}"/> class.
        /// </summary>
        /// <param name="eventArgs">
        ///   An instance of the <see cref="EasyDAItemChangedEventArgs" /> class, from which subset of the properties will be copied.
        /// </param>
        /// <remarks>
        /// <para>
        ///  One typical scenario is to preprocess an untyped event argument (<see cref="BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs">EasyDAItemChangedEventArgs</see>)
        ///  and transform it into a typed event argument that is more easier to consume.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal EasyDAItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
            : base(eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // The untyped arguments must be convertible to T; this is checked after the base copy
            // has already been made.
            Contract.Requires<ArgumentException>(EasyDAItemChangedEventArgsUtilities.IsValid<T>(eventArgs));
        }

        /// <summary> Initializes a new instance of the <see cref="EasyDAItemChangedEventArgs{T}"/> class.
        /// </summary>
        /// <param name="info">
        ///  Object to be populated.
        /// </param>
        /// <param name="context">
        ///  Streaming context.
        /// </param>
        private EasyDAItemChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialization goes through the base; this type adds no fields of its own.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Returns the typed copy through the untyped Clone signature.
            return DeepClone();
        }

        /// <summary>
        ///  Sets the <see cref="SerializationInfo"/> with information about the object,
        ///  in relation to the specified streaming context.
        /// </summary>
        /// <param name="info">
        ///  Object to be populated with the <see cref="SerializationInfo"/>.
        /// </param>
        /// <param name="context">
        ///  Current streaming context.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")] // Info object is in the critical chain.
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // NoContract is used because info is in the security-critical chain.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
        }

        /// <summary>
        ///  Attempts to create a new instance of the <see cref="EasyDAItemChangedEventArgs{T}"/> class from the specified
        ///  instance of the <see cref="EasyDAItemChangedEventArgs"/> class.
        /// </summary>
        /// <param name="untypedEventArgs">
        ///  An instance of the <see cref="EasyDAItemChangedEventArgs" /> class, from which subset of the properties will be copied
        ///  (mostly the SynchReadEventArgs-compatible properties).
        /// </param>
        /// <returns>
        ///  A new instance of the <see cref="EasyDAItemChangedEventArgs{T}"/> class.
        /// </returns>
        /// <remarks>
        /// <para>
        ///  Unlike the C# "as" and "is" operators, this method performs full checking of compatibility, through the
        ///  <see cref="Vtq"/> property.
        /// </para>
        /// </remarks>
        [NotNull]
        internal static EasyDAItemChangedEventArgs<T> FromUntyped([NotNull] EasyDAItemChangedEventArgs untypedEventArgs)
        {
            ContractUtils.RequiresNotNull(untypedEventArgs, "untypedEventArgs");
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs<T>>();

            // Compatibility is checked fully by the utility, through Vtq, rather than by an "as"
            // or "is" test on the arguments object.
            return EasyDAItemChangedEventArgsUtilities.CreateTypedVersion<T>(untypedEventArgs);
        }

        /// <summary>
        ///   Gets the current (new) <see cref="DAVtq{T}" /> (a typed value, timestamp and quality) of the OPC item.
        ///   Null reference when <see cref="EasyOpcClientBaseEventArgs.Exception" /> is not null.
        /// </summary>
        /// <value>
        ///  The current (new) <see cref="DAVtq{T}" /> (a typed value, timestamp and quality) of the OPC item.
        ///  <b>Null</b> (<b>Nothing</b> in Visual Basic) reference when <see cref="EasyOpcClientBaseEventArgs.Exception" /> is not a <b>null</b>
        ///  (<b>Nothing</b> in Visual Basic).
        /// </value>
        /// <remarks>
        /// <para>
        ///  In case of an event caused by reading (through subscription), the property is normally not a <b> null</b>
        ///  (<b>Nothing</b> in Visual Basic) reference. A <b>null</b> (<b>Nothing</b> in Visual Basic) reference may occur in an event caused by
        ///  a change of the subscription (such as subscribing to a different set of values).
        /// </para>
        /// <para>
        ///  In case of an event caused by writing (this is more rare), the <b>Vtq</b> property always remains a <b>null</b> (<b>Nothing</b> in Visual Basic) reference.
        /// </para>
        /// </remarks>
        [CanBeNull]
        [Description("Gets the current (new) DAVtq{T} (a typed value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        // Does not conform to the pattern for base-typed property identical to its derived class 
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [XmlIgnore]
        public DAVtq<T> TypedVtq
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // A null Vtq casts to null. A DAVtq of another element type would throw
                // InvalidCastException here, but CheckVtq keeps such values out.
                return (DAVtq<T>)Vtq;
            }
            set
            {
                // Setting goes through Vtq, so the CheckVtq override below applies to this value.
                Vtq = value;
            }
        }

        /// <summary>
        ///  Checks the DAVtq contained in this event argument.
        /// </summary>
        /// <param name="vtq">
        ///  New <see cref="DAVtq" /> (a typed value, timestamp and quality) of an OPC item, or a null (Nothing in Visual Basic) reference.
        /// </param>
        protected override void CheckVtq(DAVtq vtq)
        {
            base.CheckVtq(vtq);

            // Only a null reference or a DAVtq<T> passes this test; a DAVtq of another element type throws
            // ArgumentException.
            if (!(vtq is null) && !(vtq is DAVtq<T>))
            {
                throw new ArgumentException(Resource1.EasyDAItemChangedEventArgs_CheckVtq_IncompatibleType, nameof(vtq));
            }
        }

        /// <summary>
        ///  Creates a deep copy of the object as the reference type.
        /// </summary>
        /// <returns>
        ///  Reference to the created object.
        /// </returns>
        [NotNull]
        private EasyDAItemChangedEventArgs<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs<T>>();
            // The utility returns the concrete generic type, so the result needs no cast.
            return EasyDAItemChangedEventArgsUtilities.DeepClone(this);
        }
    }
}
