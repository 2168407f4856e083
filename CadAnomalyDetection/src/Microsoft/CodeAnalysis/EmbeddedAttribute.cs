/*
 * Marker attribute with no members, applicable to classes, structs, enums, interfaces and
 * delegates; its presence alone carries meaning.
 */
namespace Microsoft.CodeAnalysis
{
    [System.AttributeUsage (System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Interface | System.AttributeTargets.Delegate)]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
