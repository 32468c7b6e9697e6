using System;
using System.Diagnostics.Contracts;
using System.Globalization;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A structure to hold method call arguments.
    /// </summary>
    [Serializable]
    public class UACallArguments : UANodeArguments
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments()
        {
            // Construct sets non-null defaults so the properties marked NotNull hold from the
            // start, even when no method or inputs are given.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationArguments"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The base constructor runs before this check, so a null argument reaches the base
            // first.
            if (operationArguments == null) throw new ArgumentNullException("operationArguments");

            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor, [NotNull] object[] inputArgumentArray)
            : base(endpointDescriptor, nodeDescriptor)
        {
            if (endpointDescriptor == null) throw new ArgumentNullException("endpointDescriptor");
            if (nodeDescriptor == null) throw new ArgumentNullException("nodeDescriptor");
            if (methodNodeDescriptor == null) throw new ArgumentNullException("methodNodeDescriptor");
            if (inputArgumentArray == null) throw new ArgumentNullException("inputArgumentArray");

            // These assignments go through the property setters, so the non-null contracts apply
            // to them as well.
            MethodNodeDescriptor = methodNodeDescriptor;
            InputArgumentArray = inputArgumentArray;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // The base constructor runs before this check, so a null argument reaches the base
            // first.
            if (nodeArguments == null) throw new ArgumentNullException("nodeArguments");

            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([NotNull] UANodeArguments nodeArguments, [NotNull] UANodeDescriptor methodNodeDescriptor, [NotNull] object[] inputArgumentArray)
            : base (nodeArguments)
        {
            if (nodeArguments == null) throw new ArgumentNullException("nodeArguments");
            if (methodNodeDescriptor == null) throw new ArgumentNullException("methodNodeDescriptor");
            if (inputArgumentArray == null) throw new ArgumentNullException("inputArgumentArray");

            MethodNodeDescriptor = methodNodeDescriptor;
            InputArgumentArray = inputArgumentArray;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACallArguments([NotNull] UACallArguments callArguments)
            : base(callArguments)
        {
            if (callArguments == null) throw new ArgumentNullException("callArguments");

            // The copy shares the method descriptor and the same input array instance with the
            // source; writing into an element of one array shows through both objects.
            MethodNodeDescriptor = callArguments.MethodNodeDescriptor;
            InputArgumentArray = callArguments.InputArgumentArray;
        }

        /// <summary>
        /// Equals(left, right) is the static object.Equals, which handles two nulls or one null
        /// before calling the virtual Equals(object).
        /// </summary>
        public static bool operator ==([CanBeNull] UACallArguments left, [CanBeNull] UACallArguments right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UACallArguments left, [CanBeNull] UACallArguments right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the array of input arguments of the method. Never returns null.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public object[] InputArgumentArray
        {
            get { return _inputArgumentArray; }
            set
            {
                Contract.Requires(value != null);
                _inputArgumentArray = value;
            }
        }

        /// <summary>
        /// Gets or sets the descriptor of the method node.
        /// </summary>
        /// <value>
        /// The descriptor of the method node. Must not be null.
        /// </value>
        [NotNull]
        public UANodeDescriptor MethodNodeDescriptor
        {
            get { return _methodNodeDescriptor; }
            set
            {
                Contract.Requires(value != null);
                _methodNodeDescriptor = value;
            }
        }


        #region Generated GetHashCode & Equals

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Comparing exact runtime types instead of using "is" keeps equality symmetric when a
            // derived class adds its own fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((UACallArguments) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash is mixed in first and multiplied by 397 on each step, so the
                // result depends on the order of the fields; overflow wraps because of unchecked.
                int hash = base.GetHashCode();
                // The hash is built from the array elements, not the array reference, so it agrees
                // with the element-wise ValueEquals comparison in Equals.
                hash = (hash*397) ^ InputArgumentArray.HashCodeOfElements();
                hash = (hash*397) ^ MethodNodeDescriptor.GetHashCode();
                return hash;
            }
        }

        #endregion


        /// <summary>
        /// Returns the short text description of the object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> object describing partially the content of the argument block.
        /// </returns>
        /// <remarks>
        /// The short description will be used in default progress indication strings and in other places.
        /// </remarks>
        [NotNull]
        public override string ToString()
        {
            // Only the base text and the method node are shown; the input values are left out to
            // keep the text short.
            return String.Format(CultureInfo.InvariantCulture, "{0}, {1}", base.ToString(), MethodNodeDescriptor);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UACallArguments other)
        {
            // Only Equals(object) calls this, after it has already ruled out null and a differing
            // runtime type, so the cast there always succeeds.
            if (other == null) throw new ArgumentNullException("other");
            return
                base.Equals(other) &&
                BaseLib.Utilities.ObjectUtilities.ValueEquals(InputArgumentArray, other.InputArgumentArray) &&
                MethodNodeDescriptor.Equals(other.MethodNodeDescriptor);
        }


        private void Construct()
        {
            MethodNodeDescriptor = new UANodeDescriptor();
            // An empty array, not null, means a method with no input arguments.
            InputArgumentArray = new object[] { };
        }


        #region Private Fields

        private object[] _inputArgumentArray;
        private UANodeDescriptor _methodNodeDescriptor;
        
        #endregion Private Fields
    }
}
