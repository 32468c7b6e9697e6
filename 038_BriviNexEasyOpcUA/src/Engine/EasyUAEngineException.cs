using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Represents an exception thrown by the server of the EasyUAClient Component.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAEngineException))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [Description("An exception specific to the EasyUAClient component."), Designable]
    [Guid("C787F79A-851E-4DFD-A75B-68FB4C86E303")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.AlleRoFactory.Engine.EasyUAEngineExceptionInstances, BriviNex.AlleRoFactory, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [CLSCompliant(true)]
    public class EasyUAEngineException : Exception, _EasyUAEngineException
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="EasyUAEngineException"/> class.
        /// </summary>
        [Obsolete("There should be no reason to use the default constructor.")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException()
        {
            // Intentionally empty
        }


        /// <summary>
        /// Creates a new instance of the <see cref="EasyUAEngineException"/> class.
        /// with custom exception message.
        /// </summary>
        /// <param name="message">A custom exception message describing the circumstances of the error.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException([NotNull, LocalizationRequired] string message) : base(message)
        {
            // Null is rejected even though the base Exception accepts it. Callers must always pass
            // real text, and LocalizationRequired marks that text as meant for translation.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }


        /// <summary>
        /// Creates a new instance of the <see cref="EasyUAEngineException"/> class
        /// with custom exception message and inner exception.
        /// </summary>
        /// <param name="message">A custom exception message describing the circumstances of the error.</param>
        /// <param name="innerException">The inner exception that was the original cause of error.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public EasyUAEngineException([NotNull, LocalizationRequired] string message, [CanBeNull] Exception innerException) : base(message, innerException)
        {
            // A null message is rejected. A null innerException is allowed and means no original
            // cause was recorded. The base constructor runs first, so the message is already
            // stored when the check fires.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }


        /// <summary>
        /// Creates a new instance of the <see cref="EasyUAEngineException"/> class with serialization information.
        /// </summary>
        /// <param name="info">The data that is required to serialize or deserialize an object.</param>
        /// <param name="context">Description of the source and destination of the specified serialized stream.</param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        internal EasyUAEngineException([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // The base constructor runs before this check, so the check only applies once base
            // restoration has already started. This constructor is internal, so only the
            // serialization infrastructure can call it, not outside code.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion


        #region ISerializable members
        /// <inheritdoc/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Only the state kept by the Exception base is written. This class adds no fields of
            // its own. Any field added later must be stored here and read back in the
            // serialization constructor, or it is lost when the exception crosses an AppDomain or
            // remoting boundary.
            base.GetObjectData(info, context);
        }
        #endregion


        #region Explicitly exposed methods and properties for COM clients

        // To make the class accessible to COM clients, we need to explicitly implement
        // some interface or other members of the class would not be accessible to the COM clients.
        // The actual implementations are those from Exception class, we just expose them again.

        /// <summary>
        /// Retrieves the current <see cref="Exception"/> object as a string.
        /// </summary>
        string _EasyUAEngineException.DisplayString
        {
            // COM clients cannot reach the managed ToString, so this property exposes it. The text
            // has the exception type, message, any inner exception chain and the stack trace, not
            // just Message.
            get { return ToString(); }
        }
        #endregion
    }
}
