/*
 * Internal sealed marker attribute that carries no data.
 */
using System;
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments and stores nothing.
        /// </summary>
        public EmbeddedAttribute()
        {
        }
    }
}
