namespace App5.Code
{
    public interface IAudio
    {
        /// <summary>
        /// Plays a sound file shipped with the app.
        /// </summary>
        void PlayAudioFile(string fileName);
    }
}
