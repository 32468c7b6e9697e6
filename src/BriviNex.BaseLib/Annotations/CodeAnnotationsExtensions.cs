using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Annotations
{
    #region Additional attributes

    /// <summary>
    /// Indicated that marked parameter is not ignored by a method implementation, providing additional
    /// information for the analysis of the control flow for a method.
    /// </summary>
    /// <example>
    /// <code> 
    /// void Foo([DoNotIgnoreValue] int value) => throw new ArgumentException(); // not ignored due to unconditional exception
    /// int Bar() => 42; // ignored ignore
    /// </code>
    /// </example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DoNotIgnoreValueAttribute : Attribute { public DoNotIgnoreValueAttribute() { } }

    #endregion

    #region ValueRange

    /// <summary>
    /// Indicates that the value range of the marked type is specified in the string and must comply with some condition.
    /// The condition cannot be expressed, however.
    /// Suggestion: override this attribute as required to provide type name in one part, and provide the rest within string.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ValueRangeAttribute : System.Attribute
    {
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly object _fromValue;

        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly object _toValue;

        public ValueRangeAttribute([NotNull] System.Type type, [CanBeNull] string fromValue, [CanBeNull] string toValue)
        {
            // This runs outside the try, so any exception it raises reaches the caller instead of
            // being swallowed below.
            Always.RequiresNotNull(type, nameof(type));
            // Conversion failures are swallowed. A failure on fromValue leaves both bounds null; a
            // failure on toValue keeps the converted fromValue and leaves toValue null.
            try
            {
                // The invariant culture is used, so (typeof(double), "0.5", "1.5") parses the same
                // on every machine.
                _fromValue = System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromInvariantString(fromValue);
                _toValue = System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromInvariantString(toValue);
            }
            catch
            {
                // Ignore
            }
        }
        /// <summary>
        /// Each typed overload boxes its bounds, so the runtime type of FromValue follows the
        /// overload picked: (1, 10) yields Int32 and (1L, 10L) yields Int64.
        /// </summary>
        public ValueRangeAttribute(char fromValue, char toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        public ValueRangeAttribute(byte fromValue, byte toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }
        public ValueRangeAttribute(short fromValue, short toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        public ValueRangeAttribute(int fromValue, int toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }
        public ValueRangeAttribute(long fromValue, long toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        public ValueRangeAttribute(float fromValue, float toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }
        public ValueRangeAttribute(double fromValue, double toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        public ValueRangeAttribute(bool fromValue, bool toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        /// <summary>
        /// Strings are stored as strings, not converted; the Type overload gives typed bounds.
        /// </summary>
        public ValueRangeAttribute([CanBeNull] string fromValue, [CanBeNull] string toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        public ValueRangeAttribute([CanBeNull] object fromValue, [CanBeNull] object toValue)
        {
            _fromValue = fromValue;
            _toValue = toValue;
        }

        /// <summary>
        /// Virtual, so a subclass can supply bounds other than the stored ones.
        /// </summary>
        [CanBeNull]
        public virtual object FromValue { get { return _fromValue; } }

        [CanBeNull]
        public virtual object ToValue { get { return _toValue; } }

        public override object TypeId
        {
            get
            {
                // For FromValue 1 from the int overload, this gives the full type name, NUL,
                // System.Int32, NUL, 1. ToValue is not included, so ranges that differ only in
                // ToValue share a TypeId. FromValue is formatted with the current culture. A null
                // FromValue leaves just the type name.
                return GetType().FullName + (FromValue == null ? "" : "\0" + FromValue.GetType().FullName + "\0" + FromValue);
            }
        }

        public override bool Equals([CanBeNull] object obj)
        {
            // Reference identity short-circuits before the bounds are compared.
            if(obj == this)
                return true;
            var attribute = obj as ValueRangeAttribute;
            // Static object.Equals is used, so two null bounds match, while a boxed int 1 and a
            // boxed long 1 do not.
            return attribute != null && Equals(FromValue, attribute.FromValue) && Equals(ToValue, attribute.ToValue);
        }

        public override int GetHashCode()
        {
            // The base attribute hash is taken from the stored fields rather than from the virtual
            // FromValue and ToValue.
            return base.GetHashCode();
        }
    }

    #endregion
}
