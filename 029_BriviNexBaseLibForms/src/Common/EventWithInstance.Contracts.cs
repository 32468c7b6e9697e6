#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Reflection;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Extensions;
	using BriviNex.BaseLib.Utilities;

    /// <summary>
    /// Represents an event with mostly encapsulated reflection.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class EventWithInstance
    {
		/// <summary>
		/// Represents a method that handles the <see cref="EventInvoked"/> event.
		/// </summary>
		public delegate void EventInvokedEventHandler([CanBeNull] EventWithInstance sender, [CanBeNull] params object[] args);

		#region Fields

		// current delegate
        [CanBeNull]
        private Delegate _delegate;

		#endregion
        
		#region Construction

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="eventInfo">The EventInfo of the observed object.</param>
        /// <param name="instance">The instance of the observed object.</param>
        /// <param name="typeNameFormatInfo">Information about how to format type names.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal EventWithInstance([NotNull] EventInfo eventInfo, [CanBeNull] object instance, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
		{
            ContractUtils.RequiresNotNull(eventInfo, "eventInfo");
		}

		#endregion

        #region Public Properties

        /// <summary>
        /// Gets the member info of the event.
        /// </summary>
        [NotNull]
        public EventInfo EventInfo { get; private set; }

        /// <summary>
        /// The instance to be used for member invocations.
        /// </summary>
        [CanBeNull]
        public object Instance { get; private set; }

        /// <summary>
        /// Gets or sets information about how to format type names.
        /// </summary>
        [CanBeNull]
        public TypeNameFormatInfo TypeNameFormatInfo { get; set; }

        /// <summary>
        /// Gets or sets whether this event is subscribed to.
        /// </summary>
        public bool IsSubcribed
        {
            get { return this._delegate != null; }
            set
            {
                if (value != this.IsSubcribed)
                {
					if (value)
						Subsribe();
					else
						UnSubscribe();
                }
            }
        }

		public bool CanBeSubsribed { get; private set; }
		
		#region EventInvoked

        /// <summary>
        /// Occurs whenever the event is invoked.
        /// </summary>
        [Category("Action"), Description("Occurs whenever the event is invoked.")]
        [field: NonSerialized]
        public event EventInvokedEventHandler EventInvoked;

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts event parameters to a sequence of <see cref="DynamicProperties"/>.
        /// </summary>
        [NotNull]
        public DynamicProperties GetParametersAsDynamicProperties([CanBeNull] object[] values, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.EnsuresNotNullResult<DynamicProperties>();
            return null;
        }

        /// <summary>
        /// Converts this object to its string representation.
        /// </summary>
        public override string ToString()
        {
            return this.EventInfo.GetMemberInfoString(true, true, this.TypeNameFormatInfo, false);
        }

        /// <summary>
        /// Converts this object to its string representation.
        /// </summary>
        [NotNull, LocalizationRequired(false)]
        public string ToString(bool withModifiers)
		{
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Converts this object to its string representation.
        /// </summary>
        [NotNull, LocalizationRequired(false)]
        public string ToString([NotNull, LocalizationRequired(true)] string memberWithTypeFormat)
		{
            ContractUtils.RequiresNotNull(memberWithTypeFormat, "memberWithTypeFormat");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

		#endregion

        #region Public Overridable Methods

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
		{
			if (this.Instance != null)
				return this.EventInfo.GetHashCode() ^ this.Instance.GetHashCode();
			else
				return this.EventInfo.GetHashCode();
		}

		#endregion

        #region Private Methods

        private void OnEventInvoked([NotNull] params object[] args)
        {
            ContractUtils.RequiresNotNull(args, "args");
        }

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private void TestHandler([CanBeNull] object sender, [CanBeNull] EventArgs e)
		{
			OnEventInvoked(sender, e);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void Subsribe()
		{
			this.CanBeSubsribed = false;
			
			// Create delegate via reflection
			const BindingFlags reflectionFlags = BindingFlags.Instance | BindingFlags.NonPublic;

			Type eventHandlerType = this.EventInfo.EventHandlerType;

			// We will try to subscribe only if it has a signature akin to: EventHandler(object sender, EventArgs e) 
			Type[] delegateParameterTypes = eventHandlerType.GetDelegateParameterTypes();
			if (delegateParameterTypes == null)
                return; // Cannot subscribe
			if (delegateParameterTypes.Length != 2)
                return; // Cannot subscribe

			MethodInfo testHandlerMethodInfo = typeof(EventWithInstance).GetMethod("TestHandler", reflectionFlags);
			if (testHandlerMethodInfo == null)
                return; // Cannot subscribe

			try
			{
				this._delegate = Delegate.CreateDelegate(eventHandlerType, this, testHandlerMethodInfo);
				MethodInfo addMethodInfo = this.EventInfo.GetAddMethod();
				object[] addMethodParameters = new object[] { this._delegate };
				addMethodInfo.Invoke(this.Instance, addMethodParameters);
			}
			catch (Exception)
			{
				this._delegate = null; // some problem with subscribing; just go home
				return; // Cannot subscribe
			}
			this.CanBeSubsribed = true; // It was successful
		}

		private void UnSubscribe()
		{
			if (this._delegate != null)
			{
				MethodInfo removeMethodInfo = this.EventInfo.GetRemoveMethod();
				object[] removeMethodParameters = new object[] { this._delegate };
				removeMethodInfo.Invoke(this.Instance, removeMethodParameters);
				this._delegate = null;
			}
		}		
		
        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Invariants the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.EventInfo != null);
        }

        #endregion

	} // class EventWithInstance
}
#endif
