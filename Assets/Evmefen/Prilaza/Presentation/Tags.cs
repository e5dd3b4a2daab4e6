/*
 * Holds tutorial anchor tag names as shared string constants, so every use spells them
 * identically.
 */
namespace Evmefen.Prilaza.Presentation
{
    public static class Tags
    {
        /// <summary>
        /// Tag for tutorial anchor.
        /// </summary>
        public static readonly string TutorialAnchor = "TutorialAnchor";
        public static readonly string TutorialAnchorIngameShopKategorie = "TutorialAnchorIngameShopKategorie";
    }
}
