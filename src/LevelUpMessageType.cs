/// <summary>
/// Selects the dialog's message: LevelUp shows the level, Evolution the character's name.
/// </summary>
public enum LevelUpMessageType
{
    LevelUp,
    Evolution
}
