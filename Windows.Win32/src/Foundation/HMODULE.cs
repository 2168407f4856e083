namespace Windows.Win32.Foundation;

/// <summary>
/// A handle to a module.
/// The module can be either a loaded module (.exe or .dll file) or a memory-mapped file. A HMODULE uniquely identifies a loaded instance of the module in memory.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HMODULE : global::System.IEquatable<global::Windows.Win32.Foundation.HMODULE>
{
    /// <summary>
    /// Represents the native integer value.
    /// </summary>
    public readonly unsafe void* Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.HMODULE" /> struct.
    /// </summary>
    /// <param name="value">The native integer value.</param>
    public unsafe HMODULE(void* value) => Value = value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.HMODULE" /> struct.
    /// </summary>
    /// <param name="value">The native integer value.</param>
    public unsafe HMODULE(nint value)
        : this((void*)value)
    {
    }

    /// <summary>
    /// Gets a <see cref="global::Windows.Win32.Foundation.HMODULE" /> struct whose <see cref="Value" /> is zero (<see langword="0" />).
    /// </summary>
    public static HMODULE Null => default;

    /// <summary>
    /// Gets a value indicating whether the value of this instance is zero (<see langword="0" />).
    /// </summary>
    /// <value>
    /// <see langword="true" /> if the value of this instance is zero (<see langword="0" />); otherwise, <see langword="false" />.
    /// </value>
    public unsafe bool IsNull => Value == default;

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.HMODULE" /> to a native integer value.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static unsafe implicit operator void*(global::Windows.Win32.Foundation.HMODULE value) => value.Value;

    /// <summary>
    /// Defines an explicit conversion of a native integer to a <see cref="global::Windows.Win32.Foundation.HMODULE" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static unsafe explicit operator global::Windows.Win32.Foundation.HMODULE(void* value) => new global::Windows.Win32.Foundation.HMODULE(value);

    /// <summary>
    /// Compares a <see cref="global::Windows.Win32.Foundation.HMODULE" /> to another to determine equality.
    /// </summary>
    /// <param name="left">The left-hand side of the comparison.</param>
    /// <param name="right">The right-hand side of the comparison.</param>
    /// <returns><see langword="true" /> if <paramref name="left" /> and <paramref name="right" /> are equal; otherwise <see langword="false" />.</returns>
    public static unsafe bool operator ==(global::Windows.Win32.Foundation.HMODULE left, global::Windows.Win32.Foundation.HMODULE right) => (nint)left.Value == (nint)right.Value;

    /// <summary>
    /// Compares two values to determine inequality.
    /// </summary>
    /// <param name="left">The left-hand side of the comparison.</param>
    /// <param name="right">The right-hand side of the comparison.</param>
    /// <returns><see langword="true" /> if <paramref name="left" /> and <paramref name="right" /> are not equal; otherwise <see langword="false" />.</returns>
    public static bool operator !=(global::Windows.Win32.Foundation.HMODULE left, global::Windows.Win32.Foundation.HMODULE right) => !(left == right);

    /// <summary>
    /// Indicates whether the current instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">An instance to compare with this instance.</param>
    /// <returns><see langword="true" /> if the current instance is equal to the other instance; otherwise, <see langword="false" />.</returns>
    public unsafe bool Equals(global::Windows.Win32.Foundation.HMODULE other) => (nint)this.Value == (nint)other.Value;

    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><c>true</c> if <paramref name="obj">obj</paramref> and this instance are the same type and represent the same value; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj) => obj is global::Windows.Win32.Foundation.HMODULE other && Equals(other);

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override unsafe int GetHashCode() => unchecked((int)this.Value);

    /// <summary>
    /// Returns the string representation of the value of this instance.
    /// </summary>
    /// <returns>The string representation of the value of this instance, as a hexadecimal number prefixed with 0x.</returns>
    public override unsafe string ToString() => string.Format("0x{0:x}", (nuint)this.Value);

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.HMODULE" /> to a <see cref="nint" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static unsafe implicit operator nint(global::Windows.Win32.Foundation.HMODULE value) => (nint)value.Value;

    /// <summary>
    /// Defines an explicit conversion of a <see cref="nint" /> to a <see cref="global::Windows.Win32.Foundation.HMODULE" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static unsafe explicit operator global::Windows.Win32.Foundation.HMODULE(nint value) => new global::Windows.Win32.Foundation.HMODULE((void*)value);

    /// <summary>
    /// Defines an explicit conversion of a <see cref="nuint" /> to a <see cref="global::Windows.Win32.Foundation.HMODULE" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static unsafe explicit operator global::Windows.Win32.Foundation.HMODULE(nuint value) => new global::Windows.Win32.Foundation.HMODULE((void*)value);

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.HMODULE" /> to a <see cref="global::Windows.Win32.Foundation.HINSTANCE" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static unsafe implicit operator global::Windows.Win32.Foundation.HINSTANCE(global::Windows.Win32.Foundation.HMODULE value) => new global::Windows.Win32.Foundation.HINSTANCE(value.Value);
}
