using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// An exception that is thrown when a component cannot be granted a license.
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class LicensingException : LicenseException
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException" /> class for a specific type.
        /// </summary>
        /// <param name="type">The type of the component the license is required for.</param>
        public LicensingException([NotNull] System.Type type) : base(type)
        {
            // The base constructor runs before this check, so a null type reaches the base first.
            if (type == null) throw new System.ArgumentNullException(nameof(type));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException" /> class for a specific type and instance.
        /// </summary>
        /// <param name="type">The type of the component the license is required for.</param>
        /// <param name="instance">The instance of the class that does not have a valid license.</param>
        public LicensingException([NotNull] System.Type type, [NotNull] object instance) : base(type, instance)
        {
            // The instance is required here, while the constructors that take a message allow a
            // null instance.
            if (type == null) throw new System.ArgumentNullException(nameof(type));
            if (instance == null) throw new System.ArgumentNullException(nameof(instance));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException" /> class for a specific type, instance and with a specific error message.
        /// </summary>
        /// <param name="type">The type of the component the license is required for.</param>
        /// <param name="instance">The instance of the class that does not have a valid license.</param>
        /// <param name="message">The message string.</param>
        public LicensingException([NotNull] System.Type type, [CanBeNull] object instance, [CanBeNull] string message) :
            base(type, instance, message)
        {
            if (type == null) throw new System.ArgumentNullException(nameof(type));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException" /> class for a specific type, instance, error message and inner exception.
        /// </summary>
        /// <param name="type">The type of the component the license is required for.</param>
        /// <param name="instance">The instance of the class that does not have a valid license.</param>
        /// <param name="message">The message string.</param>
        /// <param name="innerException">The inner exception.</param>
        public LicensingException([NotNull] System.Type type, [CanBeNull] object instance, [CanBeNull] string message,
            [CanBeNull] System.Exception innerException) : base(type, instance, message, innerException)
        {
            if (type == null) throw new System.ArgumentNullException(nameof(type));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected LicensingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null) throw new System.ArgumentNullException(nameof(info));
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="object"/> that causes the error.
        /// </summary>
        [CanBeNull]
        public object Instance
        {
            get
            {
                // Read by reflection from the base class field named "instance"; this depends on
                // that private field name.
                return this.GetFieldValue("instance");
            }
        }
    }
}
