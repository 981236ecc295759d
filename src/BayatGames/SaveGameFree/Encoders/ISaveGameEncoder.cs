namespace BayatGames.SaveGameFree.Encoders
{

    /// <summary>
    /// Custom encoder for encoding SaveGame contents.
    /// </summary>
    public interface ISaveGameEncoder
    {

        /// <summary>
        /// Performs the encoding logic required for encoding the file contents.
        /// </summary>
        /// <returns>The encoded string.</returns>
        /// <param name="input">Input the input string to be encoded.</param>
        /// <param name="password">Password the password used as key in case of AES encryptions.</param>
        string Encode( string input, string password );

        /// <summary>
        /// Performs the decoding logic required for decoding the file contents.
        /// </summary>
        /// <returns>The decoded string.</returns>
        /// <param name="input">Input the input string to be decoded.</param>
        /// <param name="password">Password the password used as key in case of AES decryptions.</param>
        string Decode( string input, string password );

    }

}
