/// <summary>
/// Creates method signatures from their text.
/// </summary>
internal class MethodSignatureFactory {

	/// <summary>
	/// The lang value is passed unchanged to the signature's validation.
	/// </summary>
	public static MethodSignature Create(string from, string lang) {
		return new MethodSignature(from, lang);
	}
}
