namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Describes a command that is generated from the UI.
    /// </summary>
    /// <completionlist cref="UICommand"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Annotations.Designable(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UICommand : Object2
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommand"/> class.
        /// </summary>
        public UICommand()
        {
            // Uses the runtime type name, so a derived command named by its class gets that class
            // name by default.
            _name = GetType().Name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommand"/> class.
        /// </summary>
        public UICommand([JetBrains.Annotations.NotNull] string name)
        {
            Diagnostics.Always.RequiresNotNull(name, nameof(name));

            _name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommand"/> class.
        /// </summary>
        public UICommand([JetBrains.Annotations.CanBeNull] object state)
        {
            // The state constructor also takes any string passed as object, which becomes State
            // and not the name. A literal null picks the string overload and fails its null check.
            _name = GetType().Name;
            State = state;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommand"/> class.
        /// </summary>
        public UICommand([JetBrains.Annotations.NotNull] string name, [JetBrains.Annotations.CanBeNull] object state)
        {
            Diagnostics.Always.RequiresNotNull(name, nameof(name));

            _name = name;
            State = state;
        }

        #endregion

        #region Overloaded operators

        /// <summary>
        /// Determines whether the specified object instances are equal.
        /// </summary>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] UICommand left, [JetBrains.Annotations.CanBeNull] UICommand right)
        {
            // The static object.Equals returns true when both are null and false when only one is;
            // otherwise it calls the Equals override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object instances are different.
        /// </summary>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] UICommand left, [JetBrains.Annotations.CanBeNull] UICommand right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Type conversion operators

        /// <summary>
        /// Defines an implicit conversion of a string to a UICommand instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static implicit operator UICommand([JetBrains.Annotations.NotNull] string name)
        {
            // A null string throws here rather than converting to a null command.
            Diagnostics.Always.RequiresNotNull(name, nameof(name));

            return new UICommand(name);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the command name.
        /// </summary>
        /// <value>
        /// The command name.
        /// </value>
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        public string Name
        {
            get { return _name; }
            set
            {
                Diagnostics.Always.RequiresNotNull(value, nameof(value));
                _name = value;
            }
        }
        #region Field _name
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private string _name;
        #endregion

        /// <summary>
        /// Gets or sets the command state.
        /// </summary>
        /// <value>
        /// The command state.
        /// </value>
        [JetBrains.Annotations.CanBeNull]
        public object State { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type match, so a derived command never equals a base command with the
            // same name and state.
            if (obj.GetType() != GetType()) return false;
            return Equals((UICommand) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = _name.GetHashCode();
            // Name and State are both settable, so changing either after the command is stored in
            // a hash-based collection leaves it under a stale hash. Both feed the hash, matching
            // the fields that Equals compares.
            hashCode = (hashCode * 397) ^ (State?.GetHashCode() ?? 0);
            return hashCode;
        }

        /// <summary>
        /// Provides text representation for the object.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Determines whether the specified object instance is equal to the current object instance.
        /// </summary>
        protected bool Equals([JetBrains.Annotations.NotNull] UICommand other)
        {
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            // The caller has already ruled out null and a different type. State uses its own
            // Equals.
            return string.Equals(_name, other._name) && Equals(State, other.State);
        }

        #endregion

        #region Contracts

        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor and the Name setter keep _name non-null.
            System.Diagnostics.Contracts.Contract.Invariant(_name != null);
        }

        #endregion
    }
}
