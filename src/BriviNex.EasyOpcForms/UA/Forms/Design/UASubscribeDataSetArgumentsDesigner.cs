using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Extensions;
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Forms.Design
{
    #region class UASubscribeDataSetArgumentsDesigner

    /// <summary>
    /// A designer for the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UASubscribeDataSetArgumentsDesigner : ValueDesigner<UASubscribeDataSetArguments>
    {
        //                 S T A T I C   F I E L D S

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly Guid TroubleshootingGroupID = new Guid("{AE8F62F9-F3AD-4030-ACD1-B85AF0336BEB}");

        /// <summary>
        /// Only the subscription-test verb carries a command ID: group TroubleshootingGroupID, ID
        /// 1. This lets a host find it by command; the connection-test verb has none.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly CommandID TestDataSetSubscriptionCommandID = new CommandID(TroubleshootingGroupID, 1);

        //                 S T A T I C   M E T H O D S

        ///<summary>
        /// Creates a <see cref="DesignerVerb"/> for testing a dataset subscription.
        ///</summary>
        ///
        /// <param name="serviceProvider">
        /// The service provider to be used in the creation of the verb, or <b>null</b>.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// The subscribe-dataset arguments to test.
        /// </param>
        /// 
        /// <returns>
        /// The newly created designer verb.
        /// </returns>
        /// 
        /// <seealso cref="OnTestDataSetSubscriptionClick"/>
        /// <seealso cref="TestDataSetSubscription"/>
        [NotNull]
        public static DesignerVerb CreateTestDataSetSubscriptionVerb
            ([CanBeNull] IServiceProvider serviceProvider, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // The arguments are checked when the verb is built, not later when it is clicked.
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
            // ReSharper disable once ExceptionNotDocumented
            var verb = new CommandVerb("&Test DataSet Subscription", () => OnTestDataSetSubscriptionClick(serviceProvider, subscribeDataSetArguments), null, TestDataSetSubscriptionCommandID)
            {
                Category = "Troubleshooting"
            };
            return verb;
        }

        ///<summary>
        /// Creates a <see cref="DesignerVerb"/> for testing a PubSub connection.
        ///</summary>
        ///
        /// <param name="serviceProvider">
        /// The service provider to be used in the creation of the verb, or <b>null</b>.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// The subscribe-dataset arguments to test.
        /// </param>
        /// 
        /// <returns>
        /// The newly created designer verb.
        /// </returns>
        /// 
        [NotNull]
        public static DesignerVerb CreateTestPubSubConnectionVerb
            ([CanBeNull] IServiceProvider serviceProvider, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // The arguments are checked when the verb is built, not later when it is clicked.
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
            // ReSharper disable once ExceptionNotDocumented
            var verb = new CommandVerb("&Test PubSub Connection", () => OnTestPubSubConnectionClick(serviceProvider, subscribeDataSetArguments))
            {
                Category = "Troubleshooting"
            };
            return verb;
        }

        // ReSharper disable once AsyncVoidMethod
        /// <summary>
        /// Test dataset subscription.
        /// </summary>
        /// 
        /// <param name="serviceProvider">
        /// The service provider to be used in the creation of the verb, or <b>null</b>.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// The subscribe-dataset arguments to test.
        /// </param>
        /// 
        /// <seealso cref="CreateTestDataSetSubscriptionVerb"/>
        /// <seealso cref="TestDataSetSubscription"/>
        [ThrowsNothing]
        public static async void OnTestDataSetSubscriptionClick
            ([CanBeNull] IServiceProvider serviceProvider, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // Outcomes are reported by message boxes inside TestDataSetSubscription, so its bool
            // result is not used here.
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
            await TestDataSetSubscription(serviceProvider?.GetService<IWin32Window>(), subscribeDataSetArguments);
        }

        // ReSharper disable once AsyncVoidMethod
        /// <summary>
        /// Test establishment of a pubsub connection.
        /// </summary>
        /// 
        /// <param name="serviceProvider">
        /// The service provider to be used in the creation of the verb, or <b>null</b>.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// The subscribe-dataset arguments to test.
        /// </param>
        /// 
        /// <seealso cref="CreateTestPubSubConnectionVerb"/>
        [ThrowsNothing]
        public static async void OnTestPubSubConnectionClick
            ([CanBeNull] IServiceProvider serviceProvider, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
            // A new subscriber is created for each test click.
            var subscriber = new EasyUASubscriber {Isolated = true};
            var win32Window = serviceProvider?.GetService<IWin32Window>();
            try
            {
                // The connection test is bounded at 2000 ms. Only UAException is reported in a
                // box; any other exception propagates out of this async void handler.
                await subscriber.TestConnectionAsync(subscribeDataSetArguments, 2000);
            }
            catch (UAException exception)
            {
                ErrorBox.ShowException(win32Window, "OPC UA PubSub connection test failure", exception);
                return;
            }

            // If we arrive here, the test was a success.
            RtlAwareMessageBox.Show(win32Window,
                "Successfully tested an OPC UA PubSub connection to\n" +
                $"\"{subscribeDataSetArguments.DataSetSubscriptionDescriptor.ConnectionDescriptor}\".\n" +
                "\nNote: Due to asynchronous nature of some communication channels, " +
                "successful test outcome does not always imply that a connection has been fully established.",
                "OPC UA PubSub connection test success",
                MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Returns true only after a dataset was received. Every other outcome is shown to the user
        /// first and then returns false. The owner window may be null.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static async Task<bool> TestDataSetSubscription(
            [CanBeNull] IWin32Window win32Window, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
            // The wait bound is the effective message receive timeout plus 5000 ms of slack. For
            // example, a 10000 ms timeout gives 15000 ms, which is also the figure shown in the
            // timeout message.
            var millisecondsUpperBound =
                (int) (subscribeDataSetArguments.DataSetSubscriptionDescriptor.EffectiveMessageReceiveTimeout +
                       5000);

            var subscriber = new EasyUASubscriber {Isolated = true};
            UADataSetData dataSetData;
            try
            {
                dataSetData = await subscriber.TestSubscriptionAsync(subscribeDataSetArguments, millisecondsUpperBound);
            }
            catch (UAException exception)
            {
                ErrorBox.ShowException(win32Window, "OPC UA dataset subscription test failure", exception);
                return false;
            }

            // A null result without an exception means no dataset message arrived within the
            // bound. This is reported as a timeout, not as a failure.
            if (dataSetData == null)
            {
                // Timeout arose
                ErrorBox.ShowText(win32Window, "OPC UA dataset subscription test timeout",
                    $"No dataset message received after {millisecondsUpperBound} milliseconds.");
                return false;
            }

            // If we arrive here, the test was a success.
            RtlAwareMessageBox.Show(win32Window,
                "Successfully tested an OPC UA dataset subscription\n" +
                $"on \"{subscribeDataSetArguments.DataSetSubscriptionDescriptor.ConnectionDescriptor.ResourceAddress}\"\n" +
                $"with filter: {subscribeDataSetArguments.DataSetSubscriptionDescriptor.Filter}.\n" +
                "\n" +
                $"Received dataset: {dataSetData}.",
                "OPC UA dataset subscription test success",
                MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            return true;
        }

        #region Designer's Basic Inherited Properties/Methods

        /// <summary>
        /// Gets a collection of designer verbs, verb = text to be displayed in the PropertyGrid commands area,
        /// plus callback to be executed if the user chooses the verb.
        /// </summary>
        /// <value>
        /// The designer verb collection.
        /// </value>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // Get the default verbs and exit immediately if the property is null
                var verbs = base.Verbs;
                var subscribeDataSetArguments = Value;
                // A null value gets only the base verbs, because each added verb captures these
                // arguments.
                if (subscribeDataSetArguments == null)
                    return verbs;
                // base.Verbs may return null, so a collection is created before adding.
                if (verbs == null)
                    verbs = new DesignerVerbCollection();

                // Edit...
                var verb = new CommandVerb("&Edit...", () => OnEditClick(subscribeDataSetArguments));
                // Verbs are listed in order: Edit, then connection test, then subscription test.
                verbs.Add(verb);

                // Test Connection
                verbs.Add(CreateTestPubSubConnectionVerb(Component?.Site, subscribeDataSetArguments));

                // Test Subscription
                verbs.Add(CreateTestDataSetSubscriptionVerb(Component?.Site, subscribeDataSetArguments));

                // Done
                return verbs;
            }
        }

        #endregion

        //                 P R I V A T E   M E T H O D S

        private void OnEditClick([NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // Editing always uses the user-driven Windows Forms provider, sited or not.
            var interactionProvider = WindowsFormsInteractionProvider.UserDriven;
            // When unsited, a null service provider is passed so EditValue always gets a non-null
            // provider.
            var site = (IServiceProvider)Component?.Site ?? NullServiceProvider.Instance;
            // The edited result is copied into the original instance, so the verb closures still
            // refer to the edited object.
            if (interactionProvider.EditValue(site, subscribeDataSetArguments, "Edit OPC UA Subscribe DataSet Arguments",
                out UASubscribeDataSetArguments result))
            {
                // Copy the edited arguments to the original ones
                Reflected.PropertiesAssign(subscribeDataSetArguments, result);

                // Notify of value change
                site?.GetService<IValueChangedNotificationSink>()?.OnValueChanged(subscribeDataSetArguments);
            }
        }
    }
    #endregion
}
