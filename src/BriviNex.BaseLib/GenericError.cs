using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents a generic error.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof (_GenericError))]
    [ComVisible(true)]
    [Description("Represents a generic error.")]
    [Guid("A4EF2286-061D-448D-90BE-A1CA919837BB")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class GenericError : _GenericError, IGenericError
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes the <see cref="GenericError"/> object.
        /// </summary>
        public GenericError()
            : this(NullEnum)
        { }

        /// <summary>
        /// Initializes the <see cref="GenericError"/> object.
        /// </summary>
        public GenericError([NotNull] Enum code)
            : this(code, MakeDefaultMessage(code))
        {
            // The chained constructor runs before this body, so this check restates the non-null
            // code precondition for the contract tools rather than guarding the call.
            ContractUtils.RequiresNotNull(code, nameof(code));
        }

        /// <summary>
        /// Initializes the <see cref="GenericError"/> object.
        /// </summary>
        public GenericError([NotNull] Enum code, [NotNull] [LocalizationRequired] string message)
            : this(code, message, null)
        {
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes the <see cref="GenericError"/> object.
        /// </summary>
        public GenericError([NotNull] Enum code, [NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException) 
        {
            // This is the constructor every other overload ends in, so it alone sets the state
            // that the object invariant requires: Code and Message non-null, InnerException
            // optional.
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.RequiresNotNull(message, nameof(message));
            Code = code;
            Message = message;
            InnerException = innerException;
        }
        #endregion

        #region Operator Methods

        /// <summary>
        /// Operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] GenericError left, [CanBeNull] GenericError right)
        {
            // The static object.Equals returns true for the same reference or two nulls and false
            // when only one side is null. Otherwise it calls the virtual Equals(object), so a
            // derived type's override decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] GenericError left, [CanBeNull] GenericError right)
        {
            // This is the negation of the == operator, so the null handling is the same.
            return !Equals(left, right);
        }
        #endregion

        #region Implementation of IGenericError

        /// <summary>
        /// Gets the error code enumeration value.
        /// </summary>
        public Enum Code { get; private set; }

        /// <summary>
        /// Gets the error code enumeration type.
        /// </summary>
        public Type CodeType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
                return null;
            }
        }

        /// <summary>
        /// Gets the InnerException property value.
        /// Can be a <c>null</c> reference.
        /// </summary>
        public Exception InnerException { get; private set; }

        /// <summary>
        /// Gets the exception message
        /// </summary>
        public string Message { get; private set; }
        #endregion

        #region Protected Static Properties

        /// <summary>
        /// Gets the enum instance for the case of <c>null</c> enum argument.
        /// </summary>
        [NotNull]
        protected static Enum NullEnum
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Enum>();
                Enum dummy = null;
                return dummy;
            }
        }
        #endregion

        #region Private and Protected Methods (quasi-static)

        /// <summary>
        /// Returns a default message, complementing the <paramref name="code"/> enumeration value.
        /// </summary>
        [NotNull]
        [LocalizationRequired]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static string MakeDefaultMessage([NotNull] Enum code)
        {
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
        #endregion

        #region Object Methods

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance, and this check must come before obj.GetType() is
            // called on it.
            if (ReferenceEquals(obj, null))
                return false;
            // The same reference is equal without any further comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a TextParsingError never equals a
            // GenericError with the same code. This keeps equality symmetric across the
            // subclasses.
            if (obj.GetType() != GetType())
                return false;
            return Equals((GenericError)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash depends on Code alone, and the subclasses return this value unchanged. The
            // multiply may wrap in the default unchecked context, and "^ 0" leaves the product as
            // it is.
            return Code.GetHashCode()*397 ^ 0;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents the current <see cref="object"/>.
        /// </returns>
        [ComVisible(false)]
        public override string ToString()
        {
            // The text shown to COM clients through DisplayString comes from here, so overriding
            // ToString changes what they see.
            return Message;
        }
        #endregion

        #region ComTypes._GenericError

        /// <summary>
        /// This is an explicit COM interface member. It goes through ToString so that any override
        /// also applies to COM callers.
        /// </summary>
        string _GenericError.DisplayString
        {
            get { return ToString(); }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Indicates whether this object and a specified object are equal.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] GenericError other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return false;
        }
        #endregion

        #region Contract Methods

        /// <summary>
        /// Code Contracts checks these after each public member. Code and Message must stay
        /// non-null for the object's whole life.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Code != null);
            Contract.Invariant(Message != null);
        }
        #endregion

        #region COM-only methods

        /// <summary>
        /// This is an explicit implementation that exposes the runtime type to COM clients through
        /// the default interface.
        /// </summary>
        Type _GenericError.GetType()
        {
            return GetType();
        }
        #endregion
    }

    /// <summary>
    /// Code Contracts reads the Ensures calls in this class and injects them into every
    /// IGenericError implementation. The return statements only satisfy the compiler.
    /// </summary>
    [ContractClassFor(typeof(IGenericError))]
    internal abstract class IGenericErrorContract : IGenericError
    {
        /// <summary>
        /// Gets the error code enumeration value.
        /// </summary>
        public Enum Code
        {
            get
            {
                // Every implementation of Code must return a non-null value.
                ContractUtils.EnsuresNotNullResult<Enum>();
                return null;
            }
        }

        /// <summary>
        /// Gets the error code enumeration type.
        /// </summary>
        public Type CodeType
        {
            get
            {
                // Every implementation of CodeType must return a non-null value.
                ContractUtils.EnsuresNotNullResult<Type>();
                return null;
            }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string Message
        {
            get
            {
                // Every implementation of Message must return a non-null value, and ToString and
                // DisplayString depend on it.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        /// <summary>
        /// Gets the InnerException property value.
        /// Can be a <c>null</c> reference.
        /// </summary>
        public abstract Exception InnerException { get; }
    }
}
