namespace BayatGames.SaveGameFree
{

    /// <summary>
    /// The base path where save files are stored.
    /// </summary>
    public enum SaveGamePath
    {
        /// <summary>
        /// Explicit numbers keep these values stable if members are reordered.
        /// </summary>
        PersistentDataPath = 0,
        DataPath = 1
    }

}
