using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA create-parameters service.
    /// </summary>
    internal class UACreateParametersService : UAConnectivityInnerService, ICreateParametersService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UACreateParametersService([NotNull] UAConnectivityCore connectivity)
            : base(BaseLib.Diagnostics.Check.PassThroughNonNull(connectivity, "connectivity"))
        {
        }


        /// <summary>
        /// Provides types that this factory is capable of creating.
        /// </summary>
        public IEnumerable<Type> Types
        {
            // Must stay in step with CreateObject, which accepts exactly these three types.
            get { return new[] { typeof(UAAttributePointReadParameters), typeof(UAAttributePointSubscribeParameters), typeof(UAAttributePointWriteParameters) }; }
        }


        /// <summary>
        /// Creates a new instance of the object of a particular type.
        /// </summary>
        /// <param name="type">Type of the object that the factory should create.</param>
        /// <returns>Object of an appropriate type.</returns>
        public object CreateObject(Type type)
        {
            // Each new parameters object starts as a copy of the connectivity's template for its
            // kind.
            if (type == typeof(UAAttributePointReadParameters))
            {
                // Taken from the template at creation time, so later template changes do not
                // affect this object.
                return new UAAttributePointReadParameters(Connectivity.AttributeReadParametersTemplate);
            }
            else if (type == typeof(UAAttributePointSubscribeParameters))
            {
                return new UAAttributePointSubscribeParameters(Connectivity.AttributeSubscribeParametersTemplate);
            }
            else if (type == typeof(UAAttributePointWriteParameters))
            {
                return new UAAttributePointWriteParameters(Connectivity.AttributeWriteParametersTemplate);
            }
            else
            {
                // Any type outside Types, including null, ends here.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "OPC-UA connectivity create parameters service cannot create parameters of type \"{0}\".", type)).
                    SetErrorId("BriviNex.{A16C3415}");
            }
        }
    }
}
