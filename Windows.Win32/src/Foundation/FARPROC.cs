namespace Windows.Win32.Foundation;

/// <summary>
/// Also often referred to as PROC
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public struct FARPROC
{
    /// <summary>
    /// Represents the native integer value.
    /// </summary>
    public nint Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.FARPROC" /> struct.
    /// </summary>
    /// <param name="value">The native integer value.</param>
    public FARPROC(nint value) => Value = value;

    /// <summary>
    /// Gets a <see cref="global::Windows.Win32.Foundation.FARPROC" /> struct whose <see cref="Value" /> is zero (<see langword="0" />).
    /// </summary>
    public static FARPROC Null => default;

    /// <summary>
    /// Gets a value indicating whether the value of this instance is zero (<see langword="0" />).
    /// </summary>
    /// <value>
    /// <see langword="true" /> if the value of this instance is zero (<see langword="0" />); otherwise, <see langword="false" />.
    /// </value>
    public bool IsNull => (Value == default);

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.FARPROC" /> to a native integer value.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator nint(global::Windows.Win32.Foundation.FARPROC value) => value.Value;

    /// <summary>
    /// Defines an explicit conversion of a native integer to a <see cref="global::Windows.Win32.Foundation.FARPROC" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static explicit operator global::Windows.Win32.Foundation.FARPROC(nint value) => new global::Windows.Win32.Foundation.FARPROC(value);

    /// <summary>
    /// Compares two values to determine equality.
    /// </summary>
    /// <param name="left">The left-hand side of the comparison.</param>
    /// <param name="right">The right-hand side of the comparison.</param>
    /// <returns><see langword="true" /> if <paramref name="left" /> and <paramref name="right" /> are equal; otherwise <see langword="false" />.</returns>
    public static bool operator ==(global::Windows.Win32.Foundation.FARPROC left, global::Windows.Win32.Foundation.FARPROC right) => left.Value == right.Value;

    /// <summary>
    /// Compares two values to determine inequality.
    /// </summary>
    /// <param name="left">The left-hand side of the comparison.</param>
    /// <param name="right">The right-hand side of the comparison.</param>
    /// <returns><see langword="true" /> if <paramref name="left" /> and <paramref name="right" /> are not equal; otherwise <see langword="false" />.</returns>
    public static bool operator !=(global::Windows.Win32.Foundation.FARPROC left, global::Windows.Win32.Foundation.FARPROC right) => !(left == right);

    /// <summary>
    /// Indicates whether the current instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">An instance to compare with this instance.</param>
    /// <returns><see langword="true" /> if the current instance is equal to the other instance; otherwise, <see langword="false" />.</returns>
    public bool Equals(global::Windows.Win32.Foundation.FARPROC other) => Value == other.Value;

    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><c>true</c> if <paramref name="obj">obj</paramref> and this instance are the same type and represent the same value; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj) => obj is global::Windows.Win32.Foundation.FARPROC other && Equals(other);

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// Returns the string representation of the value of this instance.
    /// </summary>
    /// <returns>The string representation of the value of this instance, prefixed with 0x.</returns>
    public override string ToString() => string.Format("0x{0:x}", Value);

    /// <summary>
    /// Marshals the value of <see cref="global::Windows.Win32.Foundation.FARPROC.Value" /> to the provided delegate type.
    /// </summary>
    /// <typeparam name="TDelegate">A delegate type to which to marshal <see cref="Value" />.</typeparam>
    /// <returns>The object that corresponds to <see cref="Value" />.</returns>
    public TDelegate CreateDelegate<TDelegate>()
        where TDelegate : global::System.Delegate => global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<TDelegate>(this.Value);
}
