/*
 * Wraps a raw native pointer as a distinct value type so it can't be mixed up with other
 * pointer-sized handles, with zero meaning no value. Equality, hashing and formatting all work on
 * the pointer's numeric value; nothing here allocates or releases what it points to.
 */
namespace Windows.Win32.System.DataExchange;

[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HSZ : global::System.IEquatable<global::Windows.Win32.System.DataExchange.HSZ>
{
    public readonly unsafe void* Value;

    public unsafe HSZ(void* value) => Value = value;

    public unsafe HSZ(nint value)
        : this((void*)value)
    {
    }

    /// <summary>
    /// Null is the default struct, whose pointer is zero, so IsNull is true for it and for any
    /// field left uninitialised.
    /// </summary>
    public static HSZ Null => default;

    public unsafe bool IsNull => Value == default;

    public static unsafe implicit operator void*(global::Windows.Win32.System.DataExchange.HSZ value) => value.Value;

    public static unsafe explicit operator global::Windows.Win32.System.DataExchange.HSZ(void* value) => new global::Windows.Win32.System.DataExchange.HSZ(value);

    public static unsafe bool operator ==(global::Windows.Win32.System.DataExchange.HSZ left, global::Windows.Win32.System.DataExchange.HSZ right) => (nint)left.Value == (nint)right.Value;

    public static bool operator !=(global::Windows.Win32.System.DataExchange.HSZ left, global::Windows.Win32.System.DataExchange.HSZ right) => !(left == right);

    public unsafe bool Equals(global::Windows.Win32.System.DataExchange.HSZ other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object obj) => obj is global::Windows.Win32.System.DataExchange.HSZ other && Equals(other);

    /// <summary>
    /// The unchecked cast keeps only the low 32 bits in a 64-bit process, so pointers 0x100000005
    /// and 0x5 both hash to 5; equality still tells them apart.
    /// </summary>
    public override unsafe int GetHashCode() => unchecked((int)this.Value);

    /// <summary>
    /// Formats the pointer as hexadecimal, so a value of 255 prints as 0xff.
    /// </summary>
    public override unsafe string ToString() => string.Format("0x{0:x}", (nuint)this.Value);

    public static unsafe implicit operator nint(global::Windows.Win32.System.DataExchange.HSZ value) => (nint)value.Value;

    public static unsafe explicit operator global::Windows.Win32.System.DataExchange.HSZ(nint value) => new global::Windows.Win32.System.DataExchange.HSZ((void*)value);

    public static unsafe explicit operator global::Windows.Win32.System.DataExchange.HSZ(nuint value) => new global::Windows.Win32.System.DataExchange.HSZ((void*)value);
}
