namespace Windows.Win32.Foundation;

/// <summary>
/// Represents a pointer to a constant, null-terminated string of 16-bit Unicode characters.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
public readonly unsafe struct PCWSTR : global::System.IEquatable<global::Windows.Win32.Foundation.PCWSTR>
{
    /// <summary>
    /// Represents the native pointer value.
    /// </summary>
    public readonly char* Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.PCWSTR" /> struct.
    /// </summary>
    /// <param name="value">The native pointer value.</param>
    public PCWSTR(char* value) => this.Value = value;

    /// <summary>
    /// Defines an explicit conversion of a <see cref="global::Windows.Win32.Foundation.PCWSTR" /> to a native pointer to a 16-bit Unicode character.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static explicit operator char*(global::Windows.Win32.Foundation.PCWSTR value) => value.Value;

    /// <summary>
    /// Defines an implicit conversion of a native pointer to a 16-bit Unicode character to a <see cref="global::Windows.Win32.Foundation.PCWSTR" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator global::Windows.Win32.Foundation.PCWSTR(char* value) => new global::Windows.Win32.Foundation.PCWSTR(value);

    /// <inheritdoc/>
    public bool Equals(global::Windows.Win32.Foundation.PCWSTR other) => this.Value == other.Value;

    /// <inheritdoc/>
    public override bool Equals(object obj) => obj is global::Windows.Win32.Foundation.PCWSTR other && Equals(other);

    /// <inheritdoc/>
    public override int GetHashCode() => (int)this.Value;

    /// <summary>
    /// Gets the length of this string, in characters.
    /// </summary>
    public int Length
    {
        get
        {
            char* value = this.Value;

            if (value == null)
            {
                return 0;
            }

            while (*value != 0)
            {
                value++;
            }

            return checked((int)(value - this.Value));
        }
    }

    /// <inheritdoc/>
    public override string ToString() => this.Value == null ? null : new string(this.Value);

    private string DebuggerDisplay => ToString();
}
