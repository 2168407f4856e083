/*
 * Defines a no-argument attribute for methods, properties and parameters, allowed once per target
 * and not inherited.
 */
namespace System.Diagnostics.CodeAnalysis;

[AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter,
    AllowMultiple = false,
    Inherited = false)]
internal sealed class UnscopedRefAttribute : Attribute
{
    public UnscopedRefAttribute()
    {
    }
}
