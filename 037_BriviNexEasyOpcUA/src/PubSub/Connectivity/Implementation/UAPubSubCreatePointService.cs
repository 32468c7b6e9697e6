/*
 * Lets the PubSub connectivity create new point objects of exactly one type,
 * UAPubSubDataSetFieldPoint, which Types advertises and CreateObject builds on an exact type
 * match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation
{
    internal class UAPubSubCreatePointService : UAPubSubConnectivityInnerService, ICreatePointService
    {
        public UAPubSubCreatePointService([NotNull] UAPubSubConnectivity pubSubConnectivity)
            : base(Check.PassThroughNonNull(pubSubConnectivity, nameof(pubSubConnectivity)))
        {
        }

        [Description("Types of points that can be created.")]
        [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public IEnumerable<Type> Types
        {
            // A new array is returned on every read, so a caller that modifies it does not change
            // what later callers see.
            get { return new[] { typeof(UAPubSubDataSetFieldPoint) }; }
        }
        public object CreateObject(Type type)
        {
            // Exact type equality, so a type derived from UAPubSubDataSetFieldPoint is rejected by
            // the ArgumentException below.
            if (type == typeof(UAPubSubDataSetFieldPoint))
                return new UAPubSubDataSetFieldPoint();

            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "OPC-UA PubSub connectivity create point service cannot create a point of type \"{0}\".", type));
        }
    }
}
