public interface ICharacterData
{
    /// <summary>
    /// Id of the shown character; AppSettings.defaultCharacter until one is set.
    /// </summary>
    string current { get; set; }
    bool IsCharacterUnlocked(string id);
    void UnlockCharacter(string id);
}
