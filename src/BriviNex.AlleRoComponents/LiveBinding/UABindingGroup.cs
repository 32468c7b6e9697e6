using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using C = System.Diagnostics.Contracts.Contract;

namespace BriviNex.EasyOpc.UA.LiveBinding
{
    /// <summary>
    /// A class to aggregate common behavior for OPC-UA data bindings.
    /// </summary>
    [ComVisible(false), CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    #if !BriviNex_NoObsolete && !BriviNex_NoObsolete1
    [Obsolete("This class is only made available to assist in migrating older code.")]
    #endif
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public sealed class UABindingGroup : AbstractBindingGroup
    {
        #region Public Constants

        /// <summary>
        /// Default value of the <see cref="AutoRead"/> property.
        /// </summary>
        public const bool DefaultAutoRead = false;

        /// <summary>
        /// Default value of the <see cref="AutoSubscribe"/> property.
        /// </summary>
        public const bool DefaultAutoSubscribe = true;

        /// <summary>
        /// Default value of the <see cref="AutoWrite"/> property.
        /// </summary>
        public const bool DefaultAutoWrite = false;

        #endregion

        #region Private Fields

        private bool _autoRead;

        private bool _autoSubscribe;

        private bool _autoWrite;

        // More constraints in the invariant section below.
        #pragma warning disable 169 // "Never used" - seems to be a bug in compiler, property is being used
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _readEventSource;
        #pragma warning restore 169

        // More constraints in the invariant section below.
        #pragma warning disable 169 // "Never used" - seems to be a bug in compiler, property is being used
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _writeEventSource;
        #pragma warning restore 169

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _evaluatingInvariant;

        #endregion


        /// <summary>
        /// Makes a new instance of <see cref="UABindingGroup"/>.
        /// </summary>
        public UABindingGroup()
        {
            bool wasEvaluatingInvariant = _evaluatingInvariant;
            _evaluatingInvariant = true;
            C.Assert(ReadEventSource != null);
            C.Assert(WriteEventSource != null);
            _evaluatingInvariant = wasEvaluatingInvariant;
            ObjectInvariant();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABindingGroup"/> class.
        /// </summary>
        /// <param name="container">An <see cref="IContainer"/> that represents the container for the component.</param>
        public UABindingGroup([NotNull] IContainer container) : base(container)
        {
            C.Requires<ArgumentNullException>(container != null, "container");
            bool wasEvaluatingInvariant = _evaluatingInvariant;
            _evaluatingInvariant = true;
            C.Assert(ReadEventSource != null);
            C.Assert(WriteEventSource != null);
            _evaluatingInvariant = wasEvaluatingInvariant;
            ObjectInvariant();
        }


        /// <summary>
        /// Determines whether specified instances of <see cref="UABindingGroup"/> class are equal.
        /// </summary>
        /// <param name="left">Left object to compare, or <see langword="null"/>.</param>
        /// <param name="right">The right object to compare, or <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="left" /> and <paramref name="right" /> are equal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] UABindingGroup left, [CanBeNull] UABindingGroup right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified instances of <see cref="UABindingGroup"/> are not equal.
        /// </summary>
        /// <param name="left">Left object to compare, or <see langword="null"/>.</param>
        /// <param name="right">The right object to compare, or <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] UABindingGroup left, [CanBeNull] UABindingGroup right)
        {
            return !object.Equals(left, right);
        }

        #region Public Properties

        #region Obsolete Properties

        /// <summary>
        /// Determines whether "Read" is executed on OPC-UA data bindings when entering the online mode.
        /// </summary>
        [Category("Behavior")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [DefaultValue(false)]
        [Description("Determines whether \"Read\" is executed on OPC-UA data bindings when entering the online mode.")]
        public bool AutoRead
        {
            get
            {
                return _autoRead;
            }

            set
            {
                _autoRead = value;
                ObjectInvariant();
            }
        }

        /// <summary>
        /// Determines whether the OPC-UA data bindings are subscribed/unsubscribed when entering/leaving the online mode.
        /// </summary>
        [Category("Behavior")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [DefaultValue(true)]
        [Description("Determines whether the OPC-UA data bindings are subscribed/unsubscribed when entering/leaving the online mode.")]
        public bool AutoSubscribe
        {
            get
            {
                return _autoSubscribe;
            }

            set
            {
                _autoSubscribe = value;
                ObjectInvariant();
            }
        }

        /// <summary>
        /// Determines whether "Write" is executed on OPC-UA data bindings when leaving the online mode.
        /// </summary>
        [Category("Behavior")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [DefaultValue(false)]
        [Description("Determines whether \"Write\" is executed on OPC-UA data bindings when leaving the online mode.")]
        public bool AutoWrite
        {
            get
            {
                return _autoWrite;
            }

            set
            {
                _autoWrite = value;
                ObjectInvariant();
            }
        }

        /// <summary>
        /// The binder that this binding group is currently online with.
        /// </summary>
        /// <remarks>
        /// This is a run-time only property.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        // False positive: return value would be not null if a non-null value was given
        [CanBeNull]
        public UABinder OnlineBinder
        {
            get { return (UABinder) base.OnlineBinder; }
        }

        /// <summary>
        /// Event triggered by this source executes "Read" on associated OPC-UA data bindings.
        /// </summary>
        [Category("Event Links")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Event triggered by this source executes \"Read\" on associated OPC-UA data bindings.")]
        [NotNull]
        public EventSource ReadEventSource
        {
            get
            {
                C.Ensures(C.Result<EventSource>() != null);
                return _readEventSource;
            }

            set
            {
                C.Requires<ArgumentNullException>(value != null, "value");
                _readEventSource = value;
                ObjectInvariant();
            }
        }

        /// <summary>
        /// Event triggered by this source executes "Write" on associated OPC-UA data bindings.
        /// </summary>
        [Category("Event Links")]
        [PropertyBehavior(supportsAmbientValue: true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Event triggered by this source executes \"Write\" on associated OPC-UA data bindings.")]
        [NotNull]
        public EventSource WriteEventSource
        {
            get
            {
                C.Ensures(C.Result<EventSource>() != null);
                return _writeEventSource;
            }

            set
            {
                C.Requires<ArgumentNullException>(value != null, "value");
                _writeEventSource = value;
                ObjectInvariant();
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// Returns <strong>true</strong> if the current object is equal to the <paramref name="other"/> parameter;
        /// otherwise, returns <strong>false</strong>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals(
            // False positive: value would be interpreted as non-null
            [CanBeNull] UABindingGroup other)
        {
            bool wasEvaluatingInvariant = _evaluatingInvariant;
            _evaluatingInvariant = true;
            bool result;
            if (ReferenceEquals(other, null))
                result = false;
            else
                result = base.Equals(other)
                         && AutoRead == other.AutoRead
                         && AutoSubscribe == other.AutoSubscribe
                         && AutoWrite == other.AutoWrite
                         && ReadEventSource.Equals(other.ReadEventSource)
                         && WriteEventSource.Equals(other.WriteEventSource);
            _evaluatingInvariant = wasEvaluatingInvariant;
            ObjectInvariant();
            return result;
        }

        /// <summary>
        /// Executes "Read" on associated OPC-UA data bindings.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Operation is not valid in the current component state.<br/>
        /// <strong>Description:</strong> This component is not online.
        /// </exception>
        public void ExecuteRead()
        {
            C.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.UABindingGroup_ExecuteRead_OnlineBinder_Null);
            C.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Read on the OPC-UA binding group.");
            bool wasEvaluatingInvariant = _evaluatingInvariant;
            _evaluatingInvariant = true;
            var bindingGroup = this == OnlineBinder.DefaultBindingGroup ? null : this;
            OnlineBinder.Read(bindingGroup);
            _evaluatingInvariant = wasEvaluatingInvariant;
            ObjectInvariant();
        }

        /// <summary>
        /// Subscribes to, or unsubscribes from, the OPC-UA server for the OPC-UA data bindings in this group.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Operation is not valid in the current component state.<br/>
        /// <strong>Description:</strong> This component is not online.
        /// </exception>
        public void ExecuteSubscribe(bool active)
        {
            C.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.UABindingGroup_ExecuteSubscribe_OnlineBinder_Null);
            C.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Subscribe on the OPC-UA binding group.");
            bool wasEvaluatingInvariant = _evaluatingInvariant;
            _evaluatingInvariant = true;
            var bindingGroup = this == OnlineBinder.DefaultBindingGroup ? null : this;
            OnlineBinder.Subscribe(active, bindingGroup);
            _evaluatingInvariant = wasEvaluatingInvariant;
            ObjectInvariant();
        }

        /// <summary>
        /// Executes "Write" on associated OPC-UA data bindings.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Operation is not valid in the current component state.<br/>
        /// <strong>Description:</strong> This component is not online.
        /// </exception>
        public void ExecuteWrite()
        {
            C.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.UABindingGroup_ExecuteWrite_OnlineBinder_Null);
            C.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Write on the OPC-UA binding group.");
            bool wasEvaluatingInvariant = _evaluatingInvariant;
            _evaluatingInvariant = true;
            var bindingGroup = this == OnlineBinder.DefaultBindingGroup ? null : this;
            OnlineBinder.Write(bindingGroup);
            _evaluatingInvariant = wasEvaluatingInvariant;
            ObjectInvariant();
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UABindingGroup"/> class
        /// with default property values.
        /// </summary>
        protected override void Construct()
        {
            base.Construct();
            AutoRead = DefaultAutoRead;
            AutoSubscribe = DefaultAutoSubscribe;
            AutoWrite = DefaultAutoWrite;
            ResetReadEventSource();
            ResetWriteEventSource();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object, or <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the specified object is equal to the current object;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        protected bool Equals2(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABindingGroup) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        protected int GetHashCode2()
        {
            unchecked
            {
                var result = base.GetHashCode();
                result = (result * 397) ^ AutoRead.GetHashCode();
                result = (result * 397) ^ AutoSubscribe.GetHashCode();
                result = (result * 397) ^ AutoWrite.GetHashCode();
                result = (result * 397) ^ ReadEventSource.GetHashCode();
                result = (result * 397) ^ WriteEventSource.GetHashCode();
                return result;
            }
        }

        protected override void MakeLinks(bool make)
        {
            C.Requires<InvalidOperationException>(OnlineBinder != null);
            base.MakeLinks(make);
            if (make)
            {
                if (AutoRead)
                {
                    C.Assert(OnlineBinder != null);
                    ExecuteRead();
                }
            }
            else
            {
                if (AutoWrite)
                {
                    C.Assert(OnlineBinder != null);
                    ExecuteWrite();
                }
            }
            if (AutoSubscribe)
            {
                C.Assume(OnlineBinder != null);
                ExecuteSubscribe(make);
            }
            C.Assume(OnlineBinder != null);
            OnlineBinder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            OnlineBinder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        #region Private Methods

        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            C.Requires<ArgumentNullException>(sender != null, "sender");
            C.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
            C.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.UABindingGroup_ReadEventHandler_OnlineBinder_Null);
            C.Requires(OnlineBinder.Online, "Internal error. Online binder is not online in the Read event handler on the OPC-UA binding group.");
            ExecuteRead();
        }

        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            C.Requires<ArgumentNullException>(sender != null, "sender");
            C.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
            C.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.UABindingGroup_WriteEventHandler_OnlineBinder_Null);
            C.Requires(OnlineBinder.Online, "Internal error. Online binder is not online in the Write event handler on the OPC-UA binding group.");
            ExecuteWrite();
        }

        private void ResetReadEventSource()
        {
            ReadEventSource = new EventSource();
        }

        private void ResetWriteEventSource()
        {
            WriteEventSource = new EventSource();
        }

        private bool ShouldSerializeReadEventSource()
        {
            return !ReadEventSource.IsNull;
        }

        private bool ShouldSerializeWriteEventSource()
        {
            return !WriteEventSource.IsNull;
        }

        #endregion

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            if (!_evaluatingInvariant)
            {
                _evaluatingInvariant = true;
                try
                {
                    C.Invariant(_readEventSource != null);
                    C.Invariant(_writeEventSource != null);
                }
                finally
                {
                    _evaluatingInvariant = false;
                } // finally
            }
        } // ObjectInvariant
    } // class UABindingGroup
}
