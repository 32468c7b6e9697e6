/*
 * Carries an optional payload object for one command invocation, and its equality and hashing are
 * based on that payload. Empty hides EventArgs.Empty with a shared instance of this type whose
 * Data is null. Data has no setter, so it is fixed when the object is constructed. Equality
 * follows the same null, reference and exact-type checks as UICommand.
 */
#pragma warning disable

#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Contracts", "CX5113:DirectInvariantsOnBaseMembers", MessageId = "System.EventArgs.Empty")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UICommandEventArgs : EventArgs
    {
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public new static readonly UICommandEventArgs Empty = new UICommandEventArgs();

        public UICommandEventArgs()
        {
        }

        public UICommandEventArgs([CanBeNull] object data)
        {
            Data = data;
        }

        public static bool operator ==([CanBeNull] UICommandEventArgs left, [CanBeNull] UICommandEventArgs right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UICommandEventArgs left, [CanBeNull] UICommandEventArgs right)
        {
            return !Equals(left, right);
        }

        [CanBeNull]
        public object Data { get; }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UICommandEventArgs)obj);
        }

        public override int GetHashCode()
        {
            // Null data hashes to 0, the same value as Empty.
            return Data?.GetHashCode() ?? 0;
        }

        [CanBeNull]
        public T GetTypedData<T>()
        {
            // A plain cast is used. If Data is a boxed int 5, GetTypedData<int>() returns 5, but
            // GetTypedData<long>() throws InvalidCastException because unboxing needs the exact
            // type. Null Data gives null for a reference T and throws for a non-nullable value
            // type T.
            return (T)Data;
        }

        public override string ToString()
        {
            // Renders as "Data = 5", and as "Data = " when Data is null, because String.Format
            // writes null as empty.
            return String.Format(CultureInfo.CurrentCulture, "Data = {0}", Data);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] UICommandEventArgs other)
        {
            // The override above has already excluded null and any mismatched types before this
            // overload is called.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
