/*
 * Pairs a render texture, created at the given size, depth-buffer bits and format, with a flag
 * marking whether it is handed out.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.AvatarSystem {
    

    public class RenderTextureCacheEntry {
        public RenderTextureCacheEntry(Int32 renderTextureWidth, Int32 renderTextureHeight, Int32 renderTextureDepth, RenderTextureFormat renderTextureFormat) {
            RenderTexture = new RenderTexture(renderTextureWidth, renderTextureHeight, renderTextureDepth, renderTextureFormat);
            InUse = false;
        }

        public RenderTexture RenderTexture;
        /// <summary>
        /// Starts false; nothing in this class changes it, so callers set and clear it themselves.
        /// </summary>
        public Boolean InUse;
    }
}
