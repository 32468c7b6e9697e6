using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Represents a single segment of an <see cref="ElementPath"/>.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ElementPathSegment
    {
        /// <summary>
        /// Null when the member belongs to the object type itself; non-null marks an extended
        /// property.
        /// </summary>
        private IExtenderProvider _extenderProvider;
        private IExtenderEventProvider _extenderEventProvider;
        /// <summary>
        /// Must be a MethodInfo whenever an extender provider is set, because GetValue casts it to
        /// MethodInfo.
        /// </summary>
        private MemberInfo _memberInfo;
        private string _memberName;
        private Type _objectType;

        /// <summary>
        /// While true, the property contract checks and the invariant body are skipped, so members
        /// can be read and written while fields are still null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected bool SerializationSentinel;

        /// <summary>
        /// Gets the extender provider.
        /// </summary>
        /// <value>The value of the property, or <c>null</c> if the value is not set.</value>
        [CanBeNull]
        public IExtenderProvider ExtenderProvider
        {
            get
            {
                IExtenderProvider result = _extenderProvider;
                return result;
            }
            private set
            {
                _extenderProvider = value;
            }
        }

        /// <summary>
        /// Gets the extender event provider.
        /// </summary>
        /// <value>The value of the property, or <c>null</c> if the value is not set.</value>
        [CanBeNull]
        public IExtenderEventProvider ExtenderEventProvider
        {
            get
            {
                IExtenderEventProvider result = _extenderEventProvider;
                return result;
            }
            private set
            {
                _extenderEventProvider = value;
            }
        }

        /// <summary>
        /// Gets the member info.
        /// </summary>
        /// <value>The value of the property.</value>
        [NotNull]
        public MemberInfo MemberInfo
        {
            get
            {
                MemberInfo result = _memberInfo;
                // ReSharper disable ExplicitCallerInfoArgument
                if (!SerializationSentinel)
                {
                    Contract.Ensures(result != null);
                }
                // ReSharper restore ExplicitCallerInfoArgument
                return result;
            }
            private set
            {
                // ReSharper disable ExplicitCallerInfoArgument
                if (!SerializationSentinel)
                {
                    // The same null check applies to the MemberName and ObjectType setters; all
                    // three are enforced only while the sentinel is false.
                    Contract.Requires(value != null);
                }
                // ReSharper restore ExplicitCallerInfoArgument
                _memberInfo = value;
            }
        }

        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <value>The value of the property.</value>
        [NotNull]
        public string MemberName
        {
            get
            {
                string result = _memberName;
                // ReSharper disable ExplicitCallerInfoArgument
                if (!SerializationSentinel)
                {
                    Contract.Ensures(result != null);
                }
                // ReSharper restore ExplicitCallerInfoArgument
                return result;
            }
            private set
            {
                // ReSharper disable ExplicitCallerInfoArgument
                if (!SerializationSentinel)
                {
                    Contract.Requires(value != null);
                }
                // ReSharper restore ExplicitCallerInfoArgument
                _memberName = value;
            }
        }

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        /// <value>The value of the property.</value>
        [NotNull]
        public Type ObjectType
        {
            get
            {
                Type result = _objectType;
                // ReSharper disable ExplicitCallerInfoArgument
                if (!SerializationSentinel)
                {
                    Contract.Ensures(result != null);
                }
                // ReSharper restore ExplicitCallerInfoArgument
                return result;
            }
            private set
            {
                // ReSharper disable ExplicitCallerInfoArgument
                if (!SerializationSentinel)
                {
                    Contract.Requires(value != null);
                }
                // ReSharper restore ExplicitCallerInfoArgument
                _objectType = value;
            }
        }

        /// <summary>
        /// Gets a value of the references object for the current segment.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public object GetValue([NotNull] object targetObject)
        {
            Contract.Requires<ArgumentNullException>(targetObject != null, "targetObject");
            object result;

            // ReSharper disable ExplicitCallerInfoArgument
            bool savedSerializationSentinel = SerializationSentinel;
            // Raised for the duration of the lookup so the contract checks in the property getters
            // are skipped while the value is read; the saved value is restored afterwards rather
            // than forced to false, so a caller that already had it set keeps it.
            SerializationSentinel = true;
            // ReSharper restore ExplicitCallerInfoArgument
            if (ExtenderProvider != null)
            {
                // With an extender provider, the member is taken to be a method on the provider
                // that receives the target object as its one argument, for example a GetX(object)
                // method, so the cast to MethodInfo depends on that.
                result = ((MethodInfo) MemberInfo).Invoke(ExtenderProvider, new[] {targetObject});
            }
            else
            {
                // Without a provider the member is read directly from the target object by
                // reflection, passing no index arguments.
                result = MemberInfo.GetValue(targetObject, null);
            }
            // ReSharper disable ExplicitCallerInfoArgument
            SerializationSentinel = savedSerializationSentinel;
            // ReSharper restore ExplicitCallerInfoArgument

            ContractInvariantMethod();
            // The invariant runs after the sentinel is restored, so the check on the three
            // required fields takes effect only when the sentinel was false on entry.
            return result;
        }

        /// <summary>
        /// Returns the string representation of the segment.
        /// </summary>
        /// <returns>A <c>string</c> containing the string representation.</returns>
        public override string ToString()
        {
            // Produces "Type.Member", with a trailing "*" when the value comes from an extender
            // provider; for example a member Text on System.Windows.Forms.Control gives
            // "System.Windows.Forms.Control.Text".
            string result = String.Format(CultureInfo.InvariantCulture, "{0}.{1}{2}",
                ObjectType, MemberName, ExtenderProvider == null ? "" : "*");
            Contract.Ensures(Contract.Result<string>() != null);
            return result;
        }

        #region Object Invariant

        /// <summary>
        /// Defines the invariant methods for the object.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ContractInvariantMethod()
        {
            // ReSharper disable ExplicitCallerInfoArgument
            if (!SerializationSentinel)
            {
                // Set before checking so that reading fields inside the invariant cannot re-enter
                // this method; the finally restores false even when an invariant fails.
                SerializationSentinel = true;
                try
                {
                    // These three fields must be non-null once the segment is built; the provider
                    // fields may stay null.
                    Contract.Invariant(_memberInfo != null);
                    Contract.Invariant(_memberName != null);
                    Contract.Invariant(_objectType != null);
                }
                finally
                {
                    SerializationSentinel = false;
                }
            }
            // ReSharper restore ExplicitCallerInfoArgument
        }

        #endregion Object Invariant
    }
}
