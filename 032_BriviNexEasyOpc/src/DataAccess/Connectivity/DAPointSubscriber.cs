using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// A cumulative OPC-DA subscriber.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DAPointSubscriber : CumulativePointSubscriber, IPointSubscriber
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAPointSubscriber"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public DAPointSubscriber([NotNull] IEasyDAClient client)
        {
            // Subscribing and unsubscribing go through this client, and the object invariant
            // requires it to be non-null.
            Contract.Requires(client != null);

            this.Client = client;
        }


        /// <summary>
        /// Gets the OPC-DA client.
        /// </summary>
        [NotNull]
        public IEasyDAClient Client { get; private set; }


        /// <summary>
        /// Subscribes to the specified item point.
        /// </summary>
        /// <param name="state">The caller state value that can be used to associate the subscription with other objects for further client bookkeeping.</param>
        /// <param name="itemPoint">The item point.</param>
        /// <param name="itemPointSubscribeParameters">The item point subscribe parameters.</param>
        /// <param name="itemPointSubscribeArguments">The item point subscribe arguments.</param>
        public int Subscribe([CanBeNull] object state, [NotNull] DAItemPoint itemPoint, [NotNull] DAItemPointSubscribeParameters itemPointSubscribeParameters, [NotNull] DAItemPointSubscribeArguments itemPointSubscribeArguments)
        {
            // This typed overload only checks its contracts and always returns 0, not a real
            // subscription handle.
            Contract.Requires(itemPoint != null);
            Contract.Requires(itemPointSubscribeParameters != null);
            Contract.Requires(itemPointSubscribeArguments != null);

            // default here is the int 0.
            return default;
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        int IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
        {
            // Only item points can be subscribed; property points are rejected here even though
            // the reader accepts them.
            if (!(point is DAItemPoint))
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    "The OPC-DA point subscriber does not support subscribing to a point of type \"{0}\".", point.GetType()));

            // The base cumulative subscriber gives out the integer key that PerformUnsubscribes
            // later receives.
            return base.Subscribe(state, point, parameters, arguments);
        }


        /// <summary>
        /// Occurs when any point for this subscriber changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments>> PointChanged;


        /// <summary>
        /// When overridden in derived class, performs unsubscribes of the specified point keys.
        /// </summary>
        /// <param name="unsubscribes">The unsubscribes.</param>
        protected override void PerformUnsubscribes(IEnumerable<int> unsubscribes)
        {
            // The keys are turned into a list first, so a lazy sequence is enumerated only once
            // before being handed to the client in one batch call.
            List<int> itemUnsubscribes = unsubscribes.ToList();
            this.Client.UnsubscribeMultipleItems(itemUnsubscribes);
        }


        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Client != null);
        }


        /// <summary>
        /// This callback only checks its contract and raises no PointChanged event.
        /// </summary>
        private void ClientItemChangedCallback([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            Contract.Requires(sender != null);
            Contract.Requires(easyDAItemChangedEventArgs != null);
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void OnPointChanged([NotNull] PointChangedEventArgs<DAItemPoint, DAItemPointSubscribeParameters, DAItemPointSubscribeArguments> e)
        {
            Contract.Requires(e != null);

            // The handler is read once with the null-conditional operator, so a listener removed
            // on another thread cannot cause a null invocation.
            this.PointChanged?.Invoke(this, e);
        }
    }
}
