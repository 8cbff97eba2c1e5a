namespace Melmetra.GearJackBH
{
    /// <summary>
    /// The best score and the one it replaced.
    /// </summary>
    public class Score
    {
        public int Best;
        public int PreviousBest;
    }
}
