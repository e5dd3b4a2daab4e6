using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Flags
{
    /// <summary>
    /// The nations' flag icons, from the flag asset bundle once it is loaded.
    /// </summary>
    public class FlagManager
    {
        private static readonly FlagManager instance = new FlagManager();

        private IFlagAssetBundle flagBundle;

        public static FlagManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Until this is called, every GetFlagIcon call returns null.
        /// </summary>
        public void SetFlagBundle(IFlagAssetBundle flagAssetBundle)
        {
            this.flagBundle = flagAssetBundle;
        }

        public Sprite GetFlagIcon(Land land)
        {
            // The asset name is the Land member's name, so each flag sprite must be named exactly
            // after it.
            return this.flagBundle == null ? null : this.flagBundle.GetIcon(land.ToString());
        }
    }
}
