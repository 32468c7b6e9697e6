using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA create-point service.
    /// </summary>
    internal class UACreatePointService : UAConnectivityInnerService, ICreatePointService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UACreatePointService([NotNull] UAConnectivityCore connectivity) : base(BaseLib.Diagnostics.Check.PassThroughNonNull(connectivity, "connectivity"))
        {
        }


        /// <summary>
        /// Types that this factory is capable of creating.
        /// </summary>
        [Description("Types of points that can be created.")]
        [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public IEnumerable<Type> Types
        {
            // Must stay in step with CreateObject, which accepts only this type.
            get { return new[] { typeof(UAAttributePoint) }; }
        }


        /// <summary>
        /// Creates a new instance of the object of a particular type.
        /// </summary>
        /// <param name="type">Type of the object that the factory should create.</param>
        /// <returns>Object of an appropriate type.</returns>
        public object CreateObject(Type type)
        {
            // Exact type match: derived point types are not created.
            if (type == typeof(UAAttributePoint))
            {
                // The point has default settings; the caller fills in endpoint and node.
                return new UAAttributePoint();
            }
            else
            {
                // Any other type, including null, is rejected.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "OPC-UA connectivity create point service cannot create a point of type \"{0}\".", type)).
                    SetErrorId("BriviNex.{FBF694BD}");
            }
        }
    }
}
