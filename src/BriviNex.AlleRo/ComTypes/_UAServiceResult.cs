/*
 * Declares the COM-visible interface of an OPC UA service result, which joins a status code with
 * diagnostic text and optional nested error information. InnerResult chains results into a list of
 * nested results. ToUACodeBits reduces a result to the code bits of its status code. Message and
 * Text are read-only, while the status code, symbolic ID, description, additional info and inner
 * result are settable, and _Info is named as a further member source.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Navigation;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantEmptyNamespaceBody

namespace BriviNex.EasyOpc.UA.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("The service result combines the status code and diagnostic information.")]
    [Guid("4FC070CC-3154-410D-8C6C-102D49B9E192")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _UAServiceResult
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId(0) makes this the default member for late-bound callers, and ImplementedThrough
        /// names object's ToString as its source.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The getter is NotNull but the setter CanBeNull, and neither is declared to throw.
        /// </summary>
        [NotNull]
        string AdditionalInfo
        {
            [Description("Additional diagnostic/debugging information associated with the operation.")]
            [ThrowsNothing]
            get;
            [CanBeNull]
            [ThrowsNothing]
            set;
        }

        /// <summary>
        /// This can be null when the server gave no description. Message is the NotNull
        /// alternative: it is filled in by the component when needed and is empty when no text
        /// exists.
        /// </summary>
        [CanBeNull]
        string Description
        {
            [Description("The localized description for the service result, as provided by the server.")]
            [ThrowsNothing]
            get;
            set;
        }

        /// <summary>
        /// A null value ends the chain of nested results, and neither accessor is declared to
        /// throw.
        /// </summary>
        [CanBeNull]
        UAServiceResult InnerResult
        {
            [Description("Nested error information.")]
            [ThrowsNothing]
            get;
            [ThrowsNothing]
            set;
        }

        [NotNull]
        string Message
        {
            [Description("The message associated with the service result. The component tries to fill it in if no text is provided by the server. Empty if no description is available.")]
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// InvalidValue pairs a null assignment with ArgumentNullException, matching the setter's
        /// Throws, while the getter never throws.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAQualifiedName QualifiedSymbolicId
        {
            [Description("The qualified name of the symbolic identifier associated with the status code.")]
            [ThrowsNothing]
            get;
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Per its description, this formats the result's contents into one string and is never
        /// null.
        /// </summary>
        [NotNull]
        string Text
        {
            [Description("Returns a formatted string with the contents of the service result.")]
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// InvalidValue pairs a null assignment with ArgumentNullException. This is the status code
        /// whose code bits ToUACodeBits returns.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAStatusCode StatusCode
        {
            [Description("The status code associated with the service result.")]
            [ThrowsNothing]
            get;
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Per its description, only StatusCode feeds the result; the description, additional info
        /// and InnerResult do not change the returned code bits.
        /// </summary>
        [Description("Converts the service results to code bits, by taking the code bits of the status code.")]
        UACodeBits ToUACodeBits();
    }
}
