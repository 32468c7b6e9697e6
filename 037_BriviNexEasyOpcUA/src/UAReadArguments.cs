/*
 * Holds the arguments for an OPC-UA read: the inherited endpoint, node, attribute and optional
 * index range, plus a ReadParameters object. ReadParameters is kept non-null. The setter rejects
 * null, and constructors that receive read parameters assign them. The remaining constructors
 * either call the private Construct, which installs a fresh default UAReadParameters, or chain to
 * another overload. Equality and hashing extend the inherited versions with ReadParameters and
 * dereference it without a null check, so they rely on that rule.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Describes arguments for the OPC-UA read operation.
    /// </summary>
    /// <seealso cref="EasyUAClient.Read(UAReadArguments)"/>
    [Serializable]
    [Designable]
    public class UAReadArguments : UAAttributeArguments
    {
        /// <summary>
        /// Specifies parameters for OPC-UA read operations, such as the maximum age of the value.
        /// </summary>
        [NotNull]
        [Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
        public UAReadParameters ReadParameters
        {
            get { return m_readParameters; }

            set
            {
                // This guard upholds the non-null rule that GetHashCode and Equals depend on.
                Contract.Requires(value != null);

                m_readParameters = value;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments()
        {
            // Without this call, ReadParameters would be null and both GetHashCode and Equals
            // would throw.
            Construct();
        }

        /// <seealso cref="object.Equals(object)"/>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so an instance of a derived class never equals a
            // plain UAReadArguments.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAReadArguments)obj);
        }

        /// <seealso cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            unchecked
            {
                // ReadParameters is dereferenced directly, relying on the setter guard. Example: a
                // base hash of 5 gives 1985 ^ ReadParameters.GetHashCode().
                return (base.GetHashCode() * 397) ^ (ReadParameters).GetHashCode();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            Contract.Requires<ArgumentNullException>(operationArguments != null, "operationArguments");

            // The inherited data comes from the given arguments, and the read parameters fall back
            // to defaults.
            Construct();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");

            Construct();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UAReadParameters readParameters)
            : base(attributeArguments)
        {
            Contract.Requires<ArgumentNullException>(attributeArguments != null, "attributeArguments");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            // The caller's parameters are assigned through the guarded setter, so no default is
            // needed.
            ReadParameters = readParameters;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAReadArguments readArguments)
            : base(readArguments)
        {
            Contract.Requires<ArgumentNullException>(readArguments != null, "readArguments");

            // The inherited fields come from the base copy, and ReadParameters is taken from the
            // source, which is non-null by the setter rule.
            ReadParameters = readArguments.ReadParameters;
        }

        /// <summary>
        /// Chains to another overload with the attribute fixed to UAAttributeId.Value, the OPC-UA
        /// attribute that holds a node's value.
        /// </summary>
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, UAAttributeId.Value)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId, [NotNull] UAReadParameters readParameters)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            ReadParameters = readParameters;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAReadArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList,
            [NotNull] UAReadParameters readParameters)
            : base(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");
            Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");

            // The index range list is passed on to the base, and only the read parameters are
            // stored here.
            ReadParameters = readParameters;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");

            // Node-only arguments carry no read settings, so the defaults are installed.
            Construct();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            Contract.Requires<ArgumentNullException>(nodeArguments != null, "nodeArguments");

            // Same as the overload above, but the attribute to read is chosen by the caller.
            Construct();
        }

        public static bool operator ==([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
        {
            // Null operands are handled by static object.Equals before the virtual Equals is
            // called.
            return Equals(left, right);
        }


        public static bool operator !=([CanBeNull] UAReadArguments left, [CanBeNull] UAReadArguments right)
        {
            return !Equals(left, right);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAReadArguments other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Both sides hold non-null ReadParameters by the setter rule, so its own Equals
            // decides whether the two parameter sets match.
            return base.Equals(other) && (ReadParameters).Equals(other.ReadParameters);
        }

        private void Construct()
        {
            // Construct is private and therefore non-virtual, so calling it from constructors
            // cannot run a derived override on a partly built object.
            ReadParameters = new UAReadParameters();
        }

        // Implementation.
        private UAReadParameters m_readParameters;
    }
}
