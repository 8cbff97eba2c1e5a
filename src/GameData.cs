namespace Melmetra.GearJackBH
{
    /// <summary>
    /// Everything the save file holds; a new instance is a fresh game.
    /// </summary>
    public class GameData
    {
        public Settings Settings = new Settings();
        public Adverts Adverts = new Adverts();
        public Score Score = new Score();
        public Player Player = new Player();
        public Armors Taunts = new Armors();
        public Talents Talents = new Talents();
        public Missions Missions = new Missions();
        public GameStats Stats = new GameStats();
        public GameInventory Inventory = new GameInventory();
    }
}
