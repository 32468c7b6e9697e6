using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{
    #region _UABrowsePathFormatException Interface

    /// <summary>
    /// Represents an exception that is thrown during attempt to interpret a string as an absolute or relative OPC UA Browse Path.
    /// </summary>
    internal interface _UABrowsePathFormatException
    {
        #region System.Exception properties
        /// <summary>
        /// Gets the runtime type of the current instance.
        /// </summary>
        /// <returns>A Type object that represents the exact runtime type of the current instance.</returns>
        /// <filterpriority>1</filterpriority>
        new Type GetType();

        /// <summary>
        /// Gets a string that represents the current exception.
        /// </summary>
        [NotNull]
        string DisplayString { get; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>
        /// The error message that explains the reason for the exception, or an empty string ("").
        /// </returns>
        [NotNull]
        string Message { get; }

        /// <summary>
        /// Gets a string representation of the frames on the call stack at the time the current exception was thrown.
        /// </summary>
        /// <returns>
        /// A string that describes the contents of the call stack, with the most recent method call appearing first.
        /// </returns>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /><IPermission class="System.Net.DnsPermission, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /></PermissionSet>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        string StackTrace { get; }

        /// <summary>
        /// When overridden in a derived class, returns the <see cref="T:System.Exception"/> that is the root cause of one or more subsequent exceptions.
        /// </summary>
        /// <returns>
        /// The first exception thrown in a chain of exceptions. If the <see cref="P:System.Exception.InnerException"/> property of the current exception is a null reference (Nothing in Visual Basic), this property returns the current exception.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /><IPermission class="System.Net.DnsPermission, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /></PermissionSet>
        [Pure]
        [NotNull]
        Exception GetBaseException();

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        /// <returns>
        /// The Uniform Resource Name (URN), Universal Resource Locator (URL), or any other user-defined string that describes the link for help for this exception.
        /// </returns>
        [CanBeNull]
        string HelpLink { get; set; }

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        /// <returns>
        /// The name of the application or the object that causes the error.
        /// </returns>
        [NotNull]
        string Source { get; set; }

        /// <summary>
        /// Gets the <see cref="T:System.Exception"/> instance that caused the current exception.
        /// </summary>
        /// <returns>
        /// An instance of Exception that describes the error that caused the current exception. The <see cref="P:System.Exception.InnerException"/> property returns the same value as was passed into the <see cref="M:System.Exception.#ctor(System.String,System.Exception)"/> constructor, or a null reference (Nothing in Visual Basic) if the inner exception value was not supplied to the constructor. This property is read-only.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        [CanBeNull]
        Exception InnerException { get; }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Reflection.MethodBase"/> that describes the method that throws the current exception. 
        /// </returns>
        [CanBeNull]
        MethodBase TargetSite { get; }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown. </param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic). </exception>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /><IPermission class="System.Net.DnsPermission, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /></PermissionSet>
        [Pure]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
        #endregion
        #region CodeContracts.BaseLib.UABrowsePathFormatException properties
        /// <summary>Gets the reason why the exception was thrown.</summary>
        /// <returns>A enumerator holding the reason why exception was thrown.</returns>
        /// <value>A enumerator holding the reason why exception was thrown.</value>
        /// <preliminary/>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        StringParsingError FormatError { get; }
        #endregion
    }
    #endregion
    #region Contracts
    #pragma warning disable 1591
    /// <summary/>
    [ContractClassFor(typeof(_UABrowsePathFormatException))]
    internal abstract class _UABrowsePathFormatExceptionContract : _UABrowsePathFormatException
    {
        #region System.Exception properties
        /// <summary>
        /// Gets the runtime type of the current instance.
        /// </summary>
        /// <returns>A Type object that represents the exact runtime type of the current instance.</returns>
        /// <filterpriority>1</filterpriority>
        Type _UABrowsePathFormatException.GetType()
        {
            // This calls the public, non-virtual object.GetType, not the explicit interface
            // member, so it does not recurse. It exists only because the interface redeclares
            // GetType with new.
            return GetType();
        }

        /// <summary>
        /// Gets a string that represents the current exception.
        /// </summary>
        public abstract string DisplayString
        {
            // Left abstract because this contract class adds no rules for DisplayString beyond the
            // NotNull annotation on the interface.
            get;
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>
        /// The error message that explains the reason for the exception, or an empty string ("").
        /// </returns>
        public abstract string Message
        {
            // No contract added here; the interface's NotNull annotation is the only stated rule
            // for Message.
            get;
        }

        /// <summary>
        /// Gets a string representation of the frames on the call stack at the time the current exception was thrown.
        /// </summary>
        /// <returns>
        /// A string that describes the contents of the call stack, with the most recent method call appearing first.
        /// </returns>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /><IPermission class="System.Net.DnsPermission, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /></PermissionSet>
        public abstract string StackTrace
        {
            // Abstract with no contract, so the checker relies only on the interface annotation
            // for StackTrace.
            get;
        }

        /// <summary>
        /// When overridden in a derived class, returns the <see cref="T:System.Exception"/> that is the root cause of one or more subsequent exceptions.
        /// </summary>
        /// <returns>
        /// The first exception thrown in a chain of exceptions. If the <see cref="P:System.Exception.InnerException"/> property of the current exception is a null reference (Nothing in Visual Basic), this property returns the current exception.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /><IPermission class="System.Net.DnsPermission, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /></PermissionSet>
        public abstract Exception GetBaseException();

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        /// <returns>
        /// The Uniform Resource Name (URN), Universal Resource Locator (URL), or any other user-defined string that describes the link for help for this exception.
        /// </returns>
        public abstract string HelpLink
        {
            // The getter carries no contract; the interface marks HelpLink as CanBeNull, so
            // callers must handle null.
            get;
            // Setting is unrestricted here, and null is accepted as the interface annotation
            // allows.
            set;
        }

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        /// <returns>
        /// The name of the application or the object that causes the error.
        /// </returns>
        public abstract string Source
        {
            // No contract on the getter beyond the interface's NotNull annotation.
            get;
            // The setter has no precondition in this contract class, even though the interface
            // marks Source as NotNull.
            set;
        }

        /// <summary>
        /// Gets the <see cref="T:System.Exception"/> instance that caused the current exception.
        /// </summary>
        /// <returns>
        /// An instance of Exception that describes the error that caused the current exception. The <see cref="P:System.Exception.InnerException"/> property returns the same value as was passed into the <see cref="M:System.Exception.#ctor(System.String,System.Exception)"/> constructor, or a null reference (Nothing in Visual Basic) if the inner exception value was not supplied to the constructor. This property is read-only.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public abstract Exception InnerException
        {
            // Left abstract, so InnerException may be null as the interface annotation states.
            get;
        }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Reflection.MethodBase"/> that describes the method that throws the current exception. 
        /// </returns>
        public abstract MethodBase TargetSite
        {
            // Left abstract, so TargetSite may be null per the interface annotation.
            get;
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown. </param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic). </exception>
        /// <PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /><IPermission class="System.Net.DnsPermission, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" /></PermissionSet>
        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);
        #endregion
        #region BriviNex.BaseLib.UABrowsePathFormatException properties
        /// <summary>Gets the reason why the exception was thrown.</summary>
        /// <returns>A StringParsingError object holding the reason why the exception was thrown.</returns>
        /// <value>A StringParsingError object holding the reason why the exception was thrown.</value>
        /// <preliminary/>
        public StringParsingError FormatError
        {
            // This is the one member of the exception contract that states a postcondition, so it
            // is the only one written out in full.
            get
            {
                // Promises the static checker a non-null FormatError to any caller that goes
                // through the interface.
                ContractUtils.EnsuresNotNullResult<StringParsingError>();

                // Placeholder return; contract class bodies exist only to carry the contract
                // calls.
                return default(StringParsingError);
            }
        }
        #endregion
    }
    #pragma warning restore 1591
    #endregion
}
