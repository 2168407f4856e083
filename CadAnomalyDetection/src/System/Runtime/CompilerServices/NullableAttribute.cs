/*
 * Attribute carrying nullability flags as a byte array, for events, properties, fields,
 * parameters, return values, generic parameters and classes.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Event | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;
        /// <summary>
        /// The single-byte constructor wraps the value in a one-element array, so both constructors
        /// expose the flags the same way.
        /// </summary>
        public NullableAttribute(byte value)
        {
            NullableFlags = new byte[1]
            {
                value
            };
        }

        public NullableAttribute(byte[] value)
        {
            NullableFlags = value;
        }
    }
}
