using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using DataAnnotations = System.ComponentModel.DataAnnotations;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Info about an exception.
    /// </summary>
    [ComVisible(false)]
    [Description("Info about an exception.")]
    [DisplayName("Exception Info")]
    public class ExceptionInfo : Info
    {
        /// <summary>
        /// The exception is held by reference, not copied. Every property reads it live.
        /// </summary>
        public ExceptionInfo([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception);

            this.Exception = exception;
        }

        /// <exclude/>
        // ReSharper disable once UnusedMember.Global
        public ExceptionInfo([NotNull] ExceptionInfo exceptionInfo)
            : this(Always.PassThroughNonNull(exceptionInfo).Exception)
        {
        }

        /// <exclude/>
        public static bool operator ==([CanBeNull] ExceptionInfo left, [CanBeNull] ExceptionInfo right)
        {
            // The static object.Equals handles null on either side before calling the virtual
            // Equals.
            return Equals(left, right);
        }

        /// <exclude/>
        public static bool operator !=([CanBeNull] ExceptionInfo left, [CanBeNull] ExceptionInfo right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets a collection of key/value pairs that provide additional user-defined information about the
        /// exception.
        /// </summary>
        [ItemCanBeNull]
        [NotNull]
        [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
        [DisplayName("Data")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Data", Order = 9)]
        public IDictionary Data => this.Exception.Data;

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeData()
        {
            // The component model finds ShouldSerializeData by name. When Data is empty, the
            // property is treated as not changed from its default.
            return this.Data.Count != 0;
        }

        /// <summary>
        /// Get the error ID of this exception info.
        /// </summary>
        [Description("Get the error ID of this exception info.")]
        [DisplayName("Error Id")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = true, ShortName = "Error Id", Order = 1)]
        [NotNull]
        public string ErrorId => Exception.GetErrorId();

        /// <summary>
        /// Gets the exception object of this info.
        /// </summary>
        [Description("Gets the exception object of this info.")]
        [DisplayName("Exception")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Exception", Order = 2)]
        [NotNull]
        public Exception Exception { get; }

        /// <summary>
        /// Gets the type of the exception object of this info.
        /// </summary>
        [Description("Gets the type of the exception object of this info.")]
        [DisplayName("Exception Type")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Exception Type", Order = 3)]
        [NotNull]
        public Type ExceptionType => this.Exception.GetType();

        /// <summary>
        /// The name of the type of the exception object of this info.
        /// </summary>
        [Description("The name of the type of the exception object of this info.")]
        [DisplayName("Exception Type Name")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Exception Type Name", Order = 4)]
        [NotNull]
        public string ExceptionTypeName => this.ExceptionType.Name;

        /// <summary>
        /// Gets a link to the help file associated with the exception.
        /// </summary>
        [Description("Gets a link to the help file associated with the exception.")]
        [DisplayName("Help Link")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Help Link", Order = 13)]
        [NotNull]
        public string HelpLink => this.Exception.HelpLink ?? "";

        /// <summary>
        /// Gets HRESULT, a coded numerical value that is assigned to a specific exception.
        /// </summary>
        [Description("Gets HRESULT, a coded numerical value that is assigned to a specific exception.")]
        [DisplayName("HResult")]
        [DefaultValue(0)]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "HResult", Order = 5)]
        public int HResult => this.Exception.HResult;

        /// <summary>
        /// Gets a message that describes the exception.
        /// </summary>
        [Description("Gets a message that describes the exception.")]
        [DisplayName("Message")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = true, ShortName = "Message", Order = 6)]
        [NotNull]
        public string Message => this.Exception.Message ?? "";

        /// <summary>
        /// Gets a brief form of the message that describes the exception.
        /// </summary>
        [Description("Gets a brief form of the message that describes the exception.")]
        [DisplayName("Message Brief")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Message Brief", Order = 7)]
        [NotNull]
        public string MessageBrief => this.Exception.GetMessageBrief();

        /// <summary>
        /// Gets the name of the application or the object that causes the error.
        /// </summary>
        [Description("Gets the name of the application or the object that causes the error.")]
        [DisplayName("Source")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Source", Order = 8)]
        [NotNull]
        public string Source => this.Exception.Source ?? "";

        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [Description("Gets a string representation of the immediate frames on the call stack.")]
        [DisplayName("Stack Trace")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Stack Trace", Order = 12)]
        [NotNull]
        public string StackTrace => this.Exception.StackTrace ?? "";

        /// <summary>
        /// Gets the method that throws the exception.
        /// </summary>
        [Description("Gets the method that throws the exception.")]
        [DisplayName("Target Site")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Target Site", Order = 10)]
        [CanBeNull]
        public System.Reflection.MethodBase TargetSite => this.Exception.TargetSite;

        /// <summary>
        /// Gets the name of the method that throws the exception.
        /// </summary>
        [Description("Gets the name of the method that throws the exception.")]
        [DisplayName("Target Site Name")]
        [DefaultValue("")]
        [DataAnnotations.Display(AutoGenerateField = false, ShortName = "Target Site Name", Order = 11)]
        [NotNull]
        public string TargetSiteName => this.TargetSite?.Name ?? "";

        /// <summary>
        /// Checks for equality among <see cref="ExceptionInfo"/> instances.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so a derived info type never equals a base
            // ExceptionInfo that wraps the same exception.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast cannot fail, because the types were just checked to match.
            return Equals((ExceptionInfo)obj);
        }

        /// <exclude/>
        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash is multiplied by 397 and then XORed with the exception's hash.
                // unchecked lets the multiplication wrap instead of throwing under checked builds.
                // The hash uses the same two parts as Equals, so equal instances get equal hashes.
                return (base.GetHashCode() * 397) ^ this.Exception.GetHashCode();
            }
        }

        /// <exclude/>
        protected bool Equals([NotNull] ExceptionInfo other)
        {
            Always.RequiresNotNull(other);

            // Exception.Equals is reference equality unless the exception type overrides it, so
            // two infos are equal only when they wrap the same exception and the base parts are
            // also equal.
            return base.Equals(other) && this.Exception.Equals(other.Exception);
        }

        #region Cloning

        /// <summary>
        /// Clones the object (deep).
        /// </summary>
        public override object Clone()
        {
            // Only the wrapper is new. The clone shares the wrapped Exception with this instance.
            return this.DeepClone();
        }

        /// <exclude/>
        [NotNull]
        private ExceptionInfo DeepClone()
        {
            return new ExceptionInfo(this);
        }

        #endregion
    }
}
