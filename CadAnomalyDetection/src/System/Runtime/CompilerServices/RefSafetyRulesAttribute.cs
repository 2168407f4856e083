/*
 * Module-level attribute recording one integer version, set once through the constructor and
 * exposed as a read-only field.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;
        public RefSafetyRulesAttribute(int version)
        {
            Version = version;
        }
    }
}
