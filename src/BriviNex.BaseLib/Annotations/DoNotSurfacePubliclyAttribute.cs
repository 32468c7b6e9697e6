/*
 * Marks an assembly by name, and the attribute may appear several times on the same assembly. The
 * name is checked for null at construction and has a private setter, so it does not change
 * afterwards; the invariant method states the same rule. The equality operators go through static
 * object.Equals, which handles nulls and then calls the Equals override, and that override passes
 * same-typed instances to the private overload.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies an assembly that should not be surfaced publicly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    public sealed class DoNotSurfacePubliclyAttribute : Attribute
    {
        /// <summary />
        public DoNotSurfacePubliclyAttribute([NotNull] string assemblyName)
        {
            // A null name would break the invariant and make GetHashCode throw, since it calls
            // AssemblyName.GetHashCode.
            ContractUtils.RequiresNotNull(assemblyName, "assemblyName");
            AssemblyName = assemblyName;
        }


        /// <summary />
        public static bool operator ==([CanBeNull] DoNotSurfacePubliclyAttribute left, [CanBeNull] DoNotSurfacePubliclyAttribute right)
        {
            // Static object.Equals gives true for two nulls and false when only one side is null;
            // otherwise it calls the override below.
            return Equals(left, right);
        }

        /// <summary />
        public static bool operator !=([CanBeNull] DoNotSurfacePubliclyAttribute left, [CanBeNull] DoNotSurfacePubliclyAttribute right)
        {
            return !Equals(left, right);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Read by the Code Contracts tooling, not called directly.
            System.Diagnostics.Contracts.Contract.Invariant(AssemblyName != null);
        }

        /// <summary />
        [NotNull]
        public string AssemblyName
        {
            get;
            private set;
        }


        /// <summary />
        public override bool Equals([CanBeNull] object obj)
        {
            // Null or an object of another type gives false, and the same reference gives true;
            // only other instances of this attribute reach the private overload.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as DoNotSurfacePubliclyAttribute;
            return other != null && Equals(other);
        }


        /// <summary />
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return (base.GetHashCode() * 397)
                 ^ AssemblyName.GetHashCode()
                 ^ 0;
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }


        private bool Equals([NotNull] DoNotSurfacePubliclyAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }
    }
}
