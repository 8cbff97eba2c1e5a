namespace Melmetra.GearJackBH
{
    /// <summary>
    /// The player's options, all on for a new save.
    /// </summary>
    public class Settings
    {
        public bool AudioEnabled = true;
        public bool MusicEnabled = true;
        public bool VideoRecording = true;
        public bool UseVibrations = true;
        public bool SendNotifications = true;
    }
}
