namespace Evmefen.Prilaza.Presentation
{
    /// <summary>
    /// The league data of a league match shown before the match starts.
    /// </summary>
    public class SpielStartenLigaInfo
    {
        /// <summary>
        /// When null is passed instead, the start screen shows the Weltpokal stage.
        /// </summary>
        public int Spieltag { get; set; }
        public int LigaLevel { get; set; }
        public int OwnPosition { get; set; }
        public int EnemyPosition { get; set; }
    }
}
