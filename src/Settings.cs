/// <summary>
/// Serializable sound choices, stored in the MuteData file.
/// </summary>
[System.Serializable]
public class Settings {
    public bool muteMusic;
    public bool mute;
}
