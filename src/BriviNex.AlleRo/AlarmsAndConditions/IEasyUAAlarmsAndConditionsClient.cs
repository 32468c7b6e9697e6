namespace BriviNex.EasyOpc.UA.AlarmsAndConditions
{
    /// <summary>
    /// Interface of UA easy alarms and conditions client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Annotations.ExceptionContractAnnotation(true)]
    public interface IEasyUAAlarmsAndConditionsClient : EasyOpc.UA.IEasyUASpecializedClient
    {
        //
        // Methods
        //

        #region Acknowledge

        /// <summary>
        /// Acknowledges the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <param name="eventId">
        /// The value of the OPC UA event id field for the event being acknowledged.
        /// The event being acknowledged must currently be on the <see cref="EventArgs.Conditions"/>
        /// list in the same <see cref="Events.UAAlarmEvent"/> object (or <see cref="OperationModel.EasyUAAlarmEventNotificationEventArgs"/> object).
        /// </param>
        /// <param name="comment">
        /// The comment.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void Acknowledge(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor,
            [JetBrains.Annotations.NotNull] byte[] eventId,
            [JetBrains.Annotations.NotNull] string comment);

        #endregion

        #region Add Comment

        /// <summary>
        /// Adds a comment to the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <param name="eventId">
        /// The value of the OPC UA event id field for the event being acknowledged.
        /// The event being acknowledged must currently be on the <see cref="EventArgs.Conditions"/>
        /// list in the same <see cref="Events.UAAlarmEvent"/> object (or <see cref="OperationModel.EasyUAAlarmEventNotificationEventArgs"/> object).
        /// </param>
        /// <param name="comment">
        /// The comment.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void AddComment(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor,
            [JetBrains.Annotations.NotNull] byte[] eventId,
            [JetBrains.Annotations.NotNull] string comment);

        #endregion

        #region Confirm

        /// <summary>
        /// Confirms the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <param name="eventId">
        /// The value of the OPC UA event id field for the event being acknowledged.
        /// The event being acknowledged must currently be on the <see cref="EventArgs.Conditions"/>
        /// list in the same <see cref="Events.UAAlarmEvent"/> object (or <see cref="OperationModel.EasyUAAlarmEventNotificationEventArgs"/> object).
        /// </param>
        /// <param name="comment">
        /// The comment.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void Confirm(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor,
            [JetBrains.Annotations.NotNull] byte[] eventId,
            [JetBrains.Annotations.NotNull] string comment);

        #endregion

        #region Disable

        /// <summary>
        /// Disables the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void Disable(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor);

        #endregion

        #region Enable

        /// <summary>
        /// Enables the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void Enable(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor);

        #endregion

        #region OneShotShelve

        /// <summary>
        /// Calls the OneShotShelve method on the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void OneShotShelve(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor);
        #endregion

        #region Respond

        /// <summary>
        /// Calls the Respond method on the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectNodeDescriptor">
        /// Node descriptor of either the object where the condition is located.
        /// </param>
        /// <param name="selectedResponse">
        /// The "selected response" parameter for the OPC UA method.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void Respond(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectNodeDescriptor,
            int selectedResponse);
        #endregion

        #region TimedShelve

        /// <summary>
        /// Calls the <c>TimedShelve</c> method on the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <param name="millisecondsShelvingTime">
        /// The shelving time, in milliseconds.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void TimedShelve(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor,
            double millisecondsShelvingTime);
        #endregion

        #region Unshelve

        /// <summary>
        /// Calls the Unshelve method on the specified OPC UA alarm (e.g. a condition).
        /// </summary>
        /// <param name="endpointDescriptor">
        /// The descriptor of the UA endpoint in the format handled by the <see cref="UAServerDescriptorParser"/> class.
        /// Use the <see cref="UAEndpointInstanceDescriptor"/> class to construct the string representation
        /// in a safe way.
        /// </param>
        /// <param name="objectOrConditionNodeDescriptor">
        /// Node descriptor of either the object where the condition is located, or the condition itself.
        /// </param>
        /// <remarks>
        /// <para>
        /// This class provides an object-oriented interface to some of the OPC UA Alarms and Conditions functionality.
        /// The functionality is described in the OPC UA standard part 9, in more detail in individual chapters
        /// dealing with individual methods.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// Method parameter is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        void Unshelve(
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] EasyOpc.UA.UANodeDescriptor objectOrConditionNodeDescriptor);
        #endregion

    };
}
