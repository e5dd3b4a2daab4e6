/*
 * Holds one ethnicity's palette textures and reads avatar colors from them, where a pixel column
 * picks the kind of value and a line counted from the top picks the entry.
 */
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.AvatarSystem
{
    [System.Serializable]
    [CreateAssetMenu]
    public class EthnicityColorProvider : ScriptableObject
    {
        public Ethnie Ethnie;

        public Texture2D SkinPalette;
        public Texture2D HairPalette;
        public Texture2D HairFx1Palette;
        public Texture2D HairFx2Palette;
        public Texture2D LipPalette;
        public Texture2D EyePalette;

        public static Color GetColorFromPalette(Texture2D palette, int row, int line)
        {
            return palette.GetPixel(row, palette.height-line);
        }

        /// <summary>
        /// The skin and hair palettes keep brightness in column 0, color in column 1 and contrast
        /// in column 2.
        /// </summary>
        public Color GetSkinColor(int line)
        {
            return GetColorFromPalette(SkinPalette, 1, line);
        }

        public Color GetSkinBrightness(int line)
        {
            return GetColorFromPalette(SkinPalette, 0, line);
        }

        public Color GetSkinContrast(int line)
        {
            return GetColorFromPalette(SkinPalette, 2, line);
        }
        
        public Color GetHairColor(int line)
        {
            return GetColorFromPalette(HairPalette, 1, line);
        }
        public Color GetHairBrightness(int line)
        {
            return GetColorFromPalette(HairPalette, 0, line);
        }
        public Color GetHairContrast(int line)
        {
            return GetColorFromPalette(HairPalette, 2, line);
        }

        /// <summary>
        /// The lip, eye and hair effect palettes use only column 0.
        /// </summary>
        public Color GetLipColor(int line)
        {
            return GetColorFromPalette(LipPalette, 0, line);
        }
        public Color GetEyeColor(int line)
        {
            return GetColorFromPalette(EyePalette, 0, line);
        }

        public Color GetHairFx1Color(int line)
        {
            return GetColorFromPalette(HairFx1Palette, 0, line);
        }

        public Color GetHairFx2Color(int line)
        {
            return GetColorFromPalette(HairFx2Palette, 0, line);
        }
    }
}
