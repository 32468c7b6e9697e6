using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
    #region Main class

    ///////////////////////////////////////////////////////////////////////////

    internal class NamespaceDoc { }

    /// <summary>
    /// A client object specialized for OPC UA file transfer operations.
    /// </summary>
    [Description("A client object specialized for OPC UA file transfer operations.")]
    [Designable]
    [DisplayName("AlleRo File Transfer Client")]
    [Serializable]
    [ComVisible(false)]
    [ToolboxBitmap(typeof(EasyUAFileTransferClient))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ExceptionContractVerification(true)]
    [ExceptionContractAnnotation(true)]
    public sealed class EasyUAFileTransferClient : EasyUAFileTransferClientCore
    {
        #region Constructors and destructor

        /// <summary>
        /// Simple constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyUAFileTransferClient()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="fileTransferClient">Object to copy the data from.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <i>fileTransferClient</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAFileTransferClient([NotNull] EasyUAFileTransferClient fileTransferClient)
            : base(Always.PassThroughNonNull(fileTransferClient, nameof(fileTransferClient)))
        {
        }

        /// <summary>
        /// Constructor that clones configuration of an existing OPC UA client object.
        /// </summary>
        /// <param name="originalClient">
        /// The original OPC UA client object whose configuration is used to initialize this client
        /// object.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <i>originalClient</i> is a <see langword="null"/> reference.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAFileTransferClient([NotNull] IEasyUAClient originalClient)
            : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)))
        {
        }

        /// <summary>
        /// Constructor used in deserialization.
        /// </summary>
        /// <param name="info">
        /// Serialization information object.
        /// </param>
        /// <param name="context">Context.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <i>info</i> is a <see langword="null"/> reference.
        /// </exception>
        /// <exception cref="System.InvalidCastException">
        /// Type of name/value pair retrieved by <see cref="SerializationInfo.GetValue(string,System.Type)"/>
        /// is not a subtype of the requested type.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// Name/value pair with requested <i>name</i> cannot be found, there is an invalid number of name/value pairs
        /// in <i>info</i>, or the deserialization otherwise failed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(SerializationException))]
        private EasyUAFileTransferClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns>
        /// A copy of this object.
        /// </returns>
        [ThrowsNothing]
        public override Object Clone()
        {
            // Clone is marked as throwing nothing, which depends on DeepClone passing a non-null
            // source to the copy constructor; here that source is always this.
            return DeepClone();
        }
        #endregion

        #region Private / internal methods

        /// <summary>
        /// Implements the <see cref="ICloneable.Clone"/> method.
        /// </summary>
        /// <returns>
        /// A copy of this object.
        /// </returns>
        [ThrowsNothing]
        [NotNull]
        private EasyUAFileTransferClient DeepClone()
        {
            // The copy constructor checks for null and declares ArgumentNullException, but passing
            // this means that exception cannot occur here, so the ThrowsNothing contract still
            // holds.
            return new EasyUAFileTransferClient(this);
        }
        #endregion
    }

    ///////////////////////////////////////////////////////////////////////////
    #endregion
}
