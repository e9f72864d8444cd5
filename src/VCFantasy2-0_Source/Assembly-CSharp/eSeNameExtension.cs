/// <summary>
/// Returns a sound-effect enum value's name as text, using ToString.
/// </summary>
public static class eSeNameExtension {
    public static string GetName(this AUDIO.eSeName _e) {
        return _e.ToString();
    }
}
