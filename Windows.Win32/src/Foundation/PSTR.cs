namespace Windows.Win32.Foundation;

/// <summary>
/// Represents a pointer to a null-terminated string of 8-bit Windows (ANSI) characters.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly unsafe struct PSTR : global::System.IEquatable<global::Windows.Win32.Foundation.PSTR>
{
    /// <summary>
    /// Represents the native pointer value.
    /// </summary>
    public readonly byte* Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.PSTR" /> struct.
    /// </summary>
    /// <param name="value">The native pointer value.</param>
    public PSTR(byte* value) => this.Value = value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.PSTR" /> struct.
    /// </summary>
    /// <param name="value">The native pointer value.</param>
    public PSTR(nint value)
        : this((byte*)(void*)value)
    {
    }

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.PSTR" /> to a native pointer to an 8-bit Windows (ANSI) character.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator byte*(global::Windows.Win32.Foundation.PSTR value) => value.Value;

    /// <summary>
    /// Defines an implicit conversion of a native pointer to an 8-bit Windows (ANSI) character to a <see cref="global::Windows.Win32.Foundation.PSTR" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator global::Windows.Win32.Foundation.PSTR(byte* value) => new global::Windows.Win32.Foundation.PSTR(value);

    /// <summary>
    /// Compares two values to determine equality.
    /// </summary>
    /// <param name="left">The left-hand side of the comparison.</param>
    /// <param name="right">The right-hand side of the comparison.</param>
    /// <returns><see langword="true" /> if <paramref name="left" /> and <paramref name="right" /> are equal; otherwise <see langword="false" />.</returns>
    public static bool operator ==(global::Windows.Win32.Foundation.PSTR left, global::Windows.Win32.Foundation.PSTR right) => (nint)left.Value == (nint)right.Value;

    /// <summary>
    /// Compares two values to determine inequality.
    /// </summary>
    /// <param name="left">The left-hand side of the comparison.</param>
    /// <param name="right">The right-hand side of the comparison.</param>
    /// <returns><see langword="true" /> if <paramref name="left" /> and <paramref name="right" /> are not equal; otherwise <see langword="false" />.</returns>
    public static bool operator !=(global::Windows.Win32.Foundation.PSTR left, global::Windows.Win32.Foundation.PSTR right) => !(left == right);

    /// <summary>
    /// Indicates whether the current instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">An instance to compare with this instance.</param>
    /// <returns><see langword="true" /> if the current instance is equal to the other instance; otherwise, <see langword="false" />.</returns>
    public bool Equals(global::Windows.Win32.Foundation.PSTR other) => (nint)this.Value == (nint)other.Value;

    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><c>true</c> if <paramref name="obj">obj</paramref> and this instance are the same type and represent the same value; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj) => obj is global::Windows.Win32.Foundation.PSTR other && Equals(other);

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode() => unchecked((int)this.Value);

    /// <inheritdoc/>
    public override string ToString() => new global::Windows.Win32.Foundation.PCSTR(this.Value).ToString();

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.PSTR" /> to a <see cref="global::Windows.Win32.Foundation.PCSTR" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator global::Windows.Win32.Foundation.PCSTR(global::Windows.Win32.Foundation.PSTR value) => new global::Windows.Win32.Foundation.PCSTR(value.Value);

    /// <summary>
    /// Gets the length of this string, in bytes.
    /// </summary>
    public int Length => new global::Windows.Win32.Foundation.PCSTR(this.Value).Length;

    private string DebuggerDisplay => ToString();
}
