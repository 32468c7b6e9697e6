using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.Generic;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    #region Read Event Args


    // ------------- Read Event Args -------------

    /// <summary>
    /// Argument passed to <b>OnUInt16LeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Note for Visual Basic programmers: Identifiers with names including term "<c>UInt</c>" refer to
    /// unsigned integer types, not to be confused with Visual Basic data type "<c>UInteger</c>"
    /// (which is actually long integer).
    /// </para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAUInt16LeafReadEventArgs : DALeafReadEventArgs<UInt16>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAUInt16LeafReadEventArgs()
            : this(new DAVtq<UInt16>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAUInt16LeafReadEventArgs([NotNull] DAVtq<UInt16> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // A constructor initializer runs before the constructor body, so base(vtq, errorCode)
            // has already received vtq by the time this check executes. The check rejects a null,
            // but it cannot stop the base constructor from seeing it first. The parameterless
            // constructor always passes a newly created DAVtq and error code 0, so only direct
            // callers of this overload can reach the check with null.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnUInt32LeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Note for Visual Basic programmers: Identifiers with names including term "<c>UInt</c>" refer to
    /// unsigned integer types, not to be confused with Visual Basic data type "<c>UInteger</c>"
    /// (which is actually long integer).
    /// </para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAUInt32LeafReadEventArgs : DALeafReadEventArgs<UInt32>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAUInt32LeafReadEventArgs()
            : this(new DAVtq<UInt32>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAUInt32LeafReadEventArgs([NotNull] DAVtq<UInt32> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Same order as the other read arguments: the base constructor has already run at this
            // point. UInt32 is not CLS-compliant, which is why this class carries
            // CLSCompliant(false). Languages limited to CLS types may not be able to call this
            // overload.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfBooleanLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfBooleanLeafReadEventArgs : DALeafReadEventArgs<Boolean[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfBooleanLeafReadEventArgs()
            : this(new DAVtq<Boolean[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfBooleanLeafReadEventArgs([NotNull] DAVtq<Boolean[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Only the vtq reference is passed to the check. The Boolean array it carries is not
            // passed, so whether that array is null or empty is not examined here.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfByteLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfByteLeafReadEventArgs : DALeafReadEventArgs<Byte[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfByteLeafReadEventArgs()
            : this(new DAVtq<Byte[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfByteLeafReadEventArgs([NotNull] DAVtq<Byte[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The string "vtq" has to match the parameter name by hand. Renaming the parameter
            // without updating the literal leaves the reported argument name stale. Byte[] is
            // CLS-compliant, unlike the SByte[] variant, so this class has no CLSCompliant(false).
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfDateTimeLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfDateTimeLeafReadEventArgs : DALeafReadEventArgs<DateTime[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfDateTimeLeafReadEventArgs()
            : this(new DAVtq<DateTime[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDateTimeLeafReadEventArgs([NotNull] DAVtq<DateTime[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Nothing in this constructor inspects the DateTime elements. Any kind, range or
            // ordering of the timestamps in the array passes through unexamined, and only the vtq
            // reference itself is required.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfDecimalLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfDecimalLeafReadEventArgs : DALeafReadEventArgs<Decimal[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfDecimalLeafReadEventArgs()
            : this(new DAVtq<Decimal[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDecimalLeafReadEventArgs([NotNull] DAVtq<Decimal[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // errorCode is passed through without any check. Any non-zero value, positive or
            // negative, is accepted and, per the parameter docs, marks the read as failed. The
            // parameterless constructor passes 0, so a freshly made instance reports success.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfDoubleLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfDoubleLeafReadEventArgs : DALeafReadEventArgs<Double[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfDoubleLeafReadEventArgs()
            : this(new DAVtq<Double[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDoubleLeafReadEventArgs([NotNull] DAVtq<Double[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Double elements can hold NaN or infinities. Neither this check nor the constructor
            // looks at element values, so such values pass through this constructor unexamined.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfInt16LeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfInt16LeafReadEventArgs : DALeafReadEventArgs<Int16[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfInt16LeafReadEventArgs()
            : this(new DAVtq<Int16[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfInt16LeafReadEventArgs([NotNull] DAVtq<Int16[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The parameterless constructor chains to this overload, so this check also runs for
            // default construction. It always passes on that path, because the chained argument is
            // a new object.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfInt32LeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfInt32LeafReadEventArgs : DALeafReadEventArgs<Int32[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfInt32LeafReadEventArgs()
            : this(new DAVtq<Int32[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfInt32LeafReadEventArgs([NotNull] DAVtq<Int32[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Int32[] is CLS-compliant, so this class, unlike the unsigned and SByte array
            // variants, omits CLSCompliant(false). ComVisible(false) still keeps it hidden from
            // COM.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfSByteLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfSByteLeafReadEventArgs : DALeafReadEventArgs<SByte[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfSByteLeafReadEventArgs()
            : this(new DAVtq<SByte[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSByteLeafReadEventArgs([NotNull] DAVtq<SByte[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // SByte is not CLS-compliant, hence CLSCompliant(false) on the class. As in every read
            // argument here, this check comes after base(vtq, errorCode) has run.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfSingleLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfSingleLeafReadEventArgs : DALeafReadEventArgs<Single[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfSingleLeafReadEventArgs()
            : this(new DAVtq<Single[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSingleLeafReadEventArgs([NotNull] DAVtq<Single[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // As with the Double[] variant, Single elements may be NaN or infinite. Nothing here
            // examines them; only the vtq reference is tested.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfStringLeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfStringLeafReadEventArgs : DALeafReadEventArgs<String[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfStringLeafReadEventArgs()
            : this(new DAVtq<String[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfStringLeafReadEventArgs([NotNull] DAVtq<String[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Both the array and its individual strings may be null as far as this constructor is
            // concerned; only the vtq reference itself is required. Handlers reading the value
            // should allow for null entries.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfUInt16LeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfUInt16LeafReadEventArgs : DALeafReadEventArgs<UInt16[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfUInt16LeafReadEventArgs()
            : this(new DAVtq<UInt16[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfUInt16LeafReadEventArgs([NotNull] DAVtq<UInt16[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Unsigned elements are never negative, but they can exceed the signed range. For
            // example, 40000 fits in a UInt16[] element but not in an Int16, so a handler
            // converting elements to signed types must allow for that.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    /// <summary>
    /// Argument passed to <b>OnArrayOfUInt32LeafRead</b> event handler, or to delegates
    /// provided to the <b>MonitorCurrentValues</b> method or the <b>ReadViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfUInt32LeafReadEventArgs : DALeafReadEventArgs<UInt32[]>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAArrayOfUInt32LeafReadEventArgs()
            : this(new DAVtq<UInt32[]>(), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the read.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful read. If non-zero, indicates failed read and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfUInt32LeafReadEventArgs([NotNull] DAVtq<UInt32[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // For example, 3000000000 fits in a UInt32 element (maximum 4294967295) but exceeds
            // Int32.MaxValue (2147483647). A handler narrowing elements to Int32 must allow for
            // that.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }
    }

    #endregion


    #region Write Event Args

    // ------------- Write Event Args -------------

    /// <summary>
    /// Argument passed to <b>OnBooleanLeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DABooleanLeafWriteEventArgs : DALeafWriteEventArgs<Boolean>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DABooleanLeafWriteEventArgs()
            : this(default(Boolean), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DABooleanLeafWriteEventArgs([NotNull] DAVtq<Boolean> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // This overload is reached both directly and from the value constructor. From the
            // value constructor, vtq is a new DAVtq built from value, with timestampPresent and
            // qualityPresent both false, so only the value is marked for writing. The check runs
            // after base(...) because an initializer executes before the body.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DABooleanLeafWriteEventArgs([CanBeNull] Boolean value, int errorCode)
            : this(new DAVtq<Boolean>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnByteLeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAByteLeafWriteEventArgs : DALeafWriteEventArgs<Byte>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAByteLeafWriteEventArgs()
            : this(default(Byte), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAByteLeafWriteEventArgs([NotNull] DAVtq<Byte> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // Default construction chains twice. The parameterless constructor passes
            // default(Byte), which is 0, and error code 0 to the value overload. That overload
            // wraps 0 in a new DAVtq and calls this overload with both presence flags false, so
            // the check always passes on that path.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAByteLeafWriteEventArgs([CanBeNull] Byte value, int errorCode)
            : this(new DAVtq<Byte>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnDateTimeLeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DADateTimeLeafWriteEventArgs : DALeafWriteEventArgs<DateTime>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DADateTimeLeafWriteEventArgs()
            : this(default(DateTime), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADateTimeLeafWriteEventArgs([NotNull] DAVtq<DateTime> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The default instance carries default(DateTime), the zero-tick value, not the current
            // time; a caller wanting a meaningful value must pass one explicitly. The timestamp
            // inside vtq is marked for writing only when timestampPresent is true, which the value
            // overload never sets.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DADateTimeLeafWriteEventArgs([CanBeNull] DateTime value, int errorCode)
            : this(new DAVtq<DateTime>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnDecimalLeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DADecimalLeafWriteEventArgs : DALeafWriteEventArgs<Decimal>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DADecimalLeafWriteEventArgs()
            : this(default(Decimal), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADecimalLeafWriteEventArgs([NotNull] DAVtq<Decimal> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The value parameter is a Decimal, a value type, so it is never null despite the
            // CanBeNull annotation; the CX5003 suppression covers that annotation. The vtq built
            // from it by the value overload is therefore always non-null.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DADecimalLeafWriteEventArgs([CanBeNull] Decimal value, int errorCode)
            : this(new DAVtq<Decimal>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnDoubleLeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DADoubleLeafWriteEventArgs : DALeafWriteEventArgs<Double>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DADoubleLeafWriteEventArgs()
            : this(default(Double), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADoubleLeafWriteEventArgs([NotNull] DAVtq<Double> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The two presence flags are independent. A caller may mark the timestamp alone, the
            // quality alone, both or neither. Only this overload lets either flag be true, since
            // the value overload always passes false for both.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DADoubleLeafWriteEventArgs([CanBeNull] Double value, int errorCode)
            : this(new DAVtq<Double>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnInt16LeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAInt16LeafWriteEventArgs : DALeafWriteEventArgs<Int16>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAInt16LeafWriteEventArgs()
            : this(default(Int16), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAInt16LeafWriteEventArgs([NotNull] DAVtq<Int16> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The value overload accepts only Int16, so a wider integer must be converted by the
            // caller first. For example, 40000 is outside the Int16 range of -32768 to 32767, and
            // an unchecked cast turns it into -25536.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAInt16LeafWriteEventArgs([CanBeNull] Int16 value, int errorCode)
            : this(new DAVtq<Int16>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnInt32LeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAInt32LeafWriteEventArgs : DALeafWriteEventArgs<Int32>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAInt32LeafWriteEventArgs()
            : this(default(Int32), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAInt32LeafWriteEventArgs([NotNull] DAVtq<Int32> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The value overload takes (Int32 value, int errorCode), two parameters of the same
            // type. Swapping the arguments compiles without error and exchanges value and error
            // code, so argument order matters here.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAInt32LeafWriteEventArgs([CanBeNull] Int32 value, int errorCode)
            : this(new DAVtq<Int32>(value), false, false, errorCode)
        {
        }
    }

    /// <summary>
    /// Argument passed to <b>OnSByteLeafWrite</b> event handler, or to delegates
    /// provided to the <b>WriteViaEvents</b> method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DASByteLeafWriteEventArgs : DALeafWriteEventArgs<SByte>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DASByteLeafWriteEventArgs()
            : this(default(SByte), 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vtq">
        /// Contents of the write.
        /// </param>
        /// <param name="timestampPresent">
        /// If true, indicates that timestamp in the argument needs to be written to the server.
        /// </param>
        /// <param name="qualityPresent">
        /// If true, indicates that quality in the argument needs to be written to the server.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DASByteLeafWriteEventArgs([NotNull] DAVtq<SByte> vtq, Boolean timestampPresent, Boolean qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The SByte range is -128 to 127. For example, writing 200 requires the Byte variant,
            // because an unchecked cast to SByte gives -56. CLSCompliant(false) is needed because
            // SByte is not CLS-compliant.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value to be written in the write.
        /// </param>
        /// <param name="errorCode">
        /// If zero, indicates successful write. If non-zero, indicates failed write and contains the OPC error code.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DASByteLeafWriteEventArgs([CanBeNull] SByte value, int errorCode)
            : this(new DAVtq<SByte>(value), false, false, errorCode)
        {
        }
    }

    #endregion
}
