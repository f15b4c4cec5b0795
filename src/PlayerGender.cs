/// <summary>
/// Saved as its int value under "PlayerGender".
/// </summary>
public enum PlayerGender
{
    MALE,
    FEMALE
}
