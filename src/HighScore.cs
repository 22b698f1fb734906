/// <summary>
/// Serializable best score, stored in the PlayerData file.
/// </summary>
[System.Serializable]
public class HighScore {
    public int highScore;
}
