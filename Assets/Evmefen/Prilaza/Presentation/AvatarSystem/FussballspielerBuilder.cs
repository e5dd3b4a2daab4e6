/*
 * Renders football-player avatars into pooled render textures and caches each one under the
 * player's Guid. For each player not yet cached, the coroutine colours the part images' materials
 * from an ethnicity palette and loads one sprite per body part, either from a static sprite cache
 * or from an asset bundle. It then waits for the end of the frame, and a dedicated camera renders
 * the canvas into a free pooled RenderTexture. Enemy ids are tracked so that the next batch can
 * release enemies that are gone, while team ids are released explicitly. Pool entries are only
 * flagged free, never destroyed. Awake must run Init before any caching, because Init builds the
 * pool, the part map and the material copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine.UI;
using Evmefen.Shared.Enums;
using Evmefen.Framework.Platform;

namespace Evmefen.Prilaza.Presentation.AvatarSystem
{
    /// <summary>
    /// Every avatar is composed on the same twelve Image components, so one player's colours,
    /// sprites and camera render must finish before another player's parts are assigned.
    /// </summary>
    public class FussballspielerBuilder : SingletonMonoBehaviour<FussballspielerBuilder>
    {
        #region UNITY
        public Camera RenderTextureCamera;
        public Transform RenderTextureCanvas;
        /// <summary>
        /// Pool of render targets; InUse is true while an entry is bound to a player in
        /// FussballspielerCache. Init replaces whatever was assigned with RenderTextureCacheSize
        /// fresh entries.
        /// </summary>
        public List<RenderTextureCacheEntry> RenderTextureCache;
        /// <summary>
        /// Player id to bound pool entry. Removing an id here without clearing the entry's InUse
        /// flag would keep that texture out of the pool for good.
        /// </summary>
        public Dictionary<Guid, RenderTextureCacheEntry> FussballspielerCache = new Dictionary<Guid, RenderTextureCacheEntry>();
        /// <summary>
        /// Ids registered during enemy batches, consulted and then cleared by
        /// RemoveEnemyAvatareFromCache at the start of the next batch.
        /// </summary>
        public List<Guid> EnemyGuids;

        /// <summary>
        /// These four values size every pool entry, both in Init and when the pool grows at render
        /// time.
        /// </summary>
        public int RenderTextureWidth;
        public int RenderTextureHeight;
        public int RenderTextureDepth;
        public RenderTextureFormat RenderTextureFormat;

        /// <summary>
        /// Layered part images the camera renders; Init gives each its own material copy so colours
        /// set on one do not leak to another.
        /// </summary>
        public Image HinterHaare;
        public Image Hals;
        public Image Ohren;
        public Image Kopf;
        public Image Nase;
        public Image Mund;
        public Image Bart;
        public Image Augen;
        public Image AugenBrauen;
        public Image Haare;
        public Image Trikot;
        public Image Sponsor;

        /// <summary>
        /// Chosen per avatar by GetEthnicityColorProvider; KaukasichPaletten is also the fallback
        /// for unlisted values.
        /// </summary>
        public EthnicityColorProvider AfrikanerPaletten;
        public EthnicityColorProvider AfroAmerikanerPaletten;
        public EthnicityColorProvider AsiatischPaletten;
        public EthnicityColorProvider KaukasichPaletten;
        public EthnicityColorProvider NordischPaletten;
        public EthnicityColorProvider SuedlaenderPaletten;
        /// <summary>
        /// Read with the same fixed arguments for every avatar, so jersey colours do not vary per
        /// player.
        /// </summary>
        public Texture2D TrikotPalette;

        /// <summary>
        /// Initial pool size only; CacheFussballspieler adds entries one at a time when all are in
        /// use.
        /// </summary>
        const int RenderTextureCacheSize = 33;
        /// <summary>
        /// Static sprite cache keyed by the lowercase resource name; a stored null marks a part as
        /// absent until the cache is cleared after a batch that has a callback.
        /// </summary>
        static readonly Dictionary<String, Sprite> Cache = new Dictionary<string, Sprite>();
        /// <summary>
        /// Maps each part key to the avatar field holding that part's id, where 0 means the part is
        /// not drawn. Neck, jersey and sponsor all follow Statur. Every key must also exist in
        /// partMapping, or AssignBodyparts throws KeyNotFoundException.
        /// </summary>
        readonly Dictionary<String, Evmefen.Shared.Func<FussballspielerAvatar, int>> fussballspielerMapping = new Dictionary<string, Evmefen.Shared.Func<FussballspielerAvatar, int>>
        {
            {
                "augen",
                avatar => avatar.Augen
            },
            {
                "bart",
                avatar => avatar.Bart
            },
            {
                "brauen",
                avatar => avatar.Brauen
            },
            {
                "haare",
                avatar => avatar.Haare
            },
            {
                "haare_hinten",
                avatar => avatar.HaareHinten
            },
            {
                "hals",
                avatar => avatar.Statur
            },
            {
                "kopf",
                avatar => avatar.Kopf
            },
            {
                "mund",
                avatar => avatar.Mund
            },
            {
                "nase",
                avatar => avatar.Nase
            },
            {
                "ohren",
                avatar => avatar.Ohren
            },
            {
                "trikots",
                avatar => avatar.Statur
            },
            {
                "trikotSponsor",
                avatar => avatar.Statur
            },
        };
        /// <summary>
        /// Part key to Image, filled in Init with the same keys as fussballspielerMapping.
        /// </summary>
        Dictionary<String, Image> partMapping;

        /// <summary>
        /// Resolved from the IoC container on each access rather than stored.
        /// </summary>
        IBusyNotifier BusyNotifier
        {
            get
            {
                return IoC.Get<IBusyNotifier>();
            }
        }
        #endregion

        #region MonoBehaviour Methods
        public void Awake()
        {
            // Runs when the component wakes, before any caching call can use the pool or
            // partMapping.
            Init();
        }
        #endregion

        /// <summary>
        /// Frees every pool entry and forgets all player and enemy ids; the render textures
        /// themselves stay allocated for reuse.
        /// </summary>
        public void ClearFussballspielerCache()
        {
            foreach (var item in RenderTextureCache)
            {
                item.InUse = false;
            }
            FussballspielerCache.Clear();
            EnemyGuids.Clear();
        }

        /// <summary>
        /// On a miss, the private overload renders the images as they currently are. Parts and
        /// colours are only assigned by the coroutine overload, so callers normally run that first.
        /// </summary>
        public RenderTexture GetFussballspielerTextureFromCache(Fussballspieler fussballspieler)
        {
            if (!FussballspielerCache.ContainsKey(fussballspieler.Id))
            {
                CacheFussballspieler(fussballspieler);
            }

            return FussballspielerCache[fussballspieler.Id].RenderTexture;
        }

        /// <summary>
        /// True only after a render has been stored for this id; nothing is rendered here.
        /// </summary>
        public bool HasFussballspielerAvatarTexture(Fussballspieler fussballspieler)
        {
            return FussballspielerCache.ContainsKey(fussballspieler.Id);
        }

        /// <summary>
        /// Builds a new Fussballspieler on every call, but the lookup uses only Id, so repeated
        /// calls still hit the same cache entry.
        /// </summary>
        public RenderTexture GetFussballspielerTextureFromCache(SpielberichtFussballspieler fussballspieler)
        {
            return GetFussballspielerTextureFromCache(ConvertSpielberichtFussballspielerToFussballspieler(fussballspieler));
        }

        /// <summary>
        /// Releases cached enemies whose ids are absent from newFussballspieler, for example
        /// enemies A, B with new list [B, C]: only A is freed.
        /// </summary>
        public void RemoveEnemyAvatareFromCache(IList<Guid> newFussballspieler)
        {
            // Nothing was registered, so the first batch or one following a clear exits here.
            if (EnemyGuids.Count == 0)
            {
                return;
            }

            // Indexing FussballspielerCache by guid below assumes every tracked enemy id is still
            // cached.
            foreach (var guid in EnemyGuids)
            {
                // Enemy Player is still there, so do not delete him.
                if ((newFussballspieler.Any(kicker => kicker == guid)))
                {
                    continue;
                }

                // Finds the pool entry bound to this player and flags it free so
                // GetFreeRenderTexture can hand it out again.
                if (RenderTextureCache != null && RenderTextureCache.Any())
                {
                    RenderTextureCache
                        .Find(entry => entry == FussballspielerCache[guid])
                        .InUse = false;
                }

                if (FussballspielerCache != null && FussballspielerCache.Any())
                {
                    FussballspielerCache.Remove(guid);
                }
            }

            // Surviving enemies are dropped from tracking too; the batch that called this
            // re-registers the current enemies right afterwards.
            EnemyGuids.Clear();
        }

        /// <summary>
        /// Converts report players and runs the main coroutine as a nested step; no progress
        /// callback is passed on.
        /// </summary>
        public IEnumerator CacheFussballspieler(SpielberichtFussballspieler[] fussballspieler, bool isEnemy, Action callback = null)
        {
            var spielerSpielbericht = fussballspieler.ToList();
            var convertedFussballspieler = spielerSpielbericht.Select(ConvertSpielberichtFussballspielerToFussballspieler).ToArray();
            yield return CacheFussballspieler(convertedFussballspieler, isEnemy, callback);
        }

        /// <summary>
        /// Main batch coroutine: marks the notifier busy, loads the bundle, releases departed
        /// enemies, then builds and renders each uncached player in list order. The finally block
        /// clears the busy state when the iterator ends, including through yield break.
        /// </summary>
        public IEnumerator CacheFussballspieler(IList<Fussballspieler> fussballspieler, bool isEnemy, Action callback = null, Action<Int32> progressAction = null)
        {
            try
            {
                BusyNotifier.SetToBusy(this);
                AssetBundles.LoadedAssetBundle assetBundle = null;
                // The error callback is ignored, so assetBundle can stay null; AssignBodyparts
                // then falls back to AssetBundleManager for each sprite.
                yield return AssetBundleHelper.DownloadAssetBundle("assets",
                                                                    (AssetBundles.LoadedAssetBundle bundle) => { assetBundle = bundle;},
                                                                     (string s) => { } ); 

                // Runs for team batches as well, so enemies from an earlier enemy batch are
                // released even when isEnemy is false.
                RemoveEnemyAvatareFromCache(fussballspieler.Select(m => m.Id).ToList());

                for (var i = 0; i < fussballspieler.Count; i++)
                {
                    var kicker = fussballspieler[i];
                    if (isEnemy)
                    {
                        // Registered before the cache check so enemies already rendered in the
                        // previous batch stay tracked.
                        EnemyGuids.Add(kicker.Id);
                    }
                    if (FussballspielerCache.ContainsKey(kicker.Id))
                    {
                        // Already-rendered players are skipped without a progress report; with
                        // three players where the second is cached, progress receives 1 and then
                        // 3.
                        continue;
                    }

                    // Order matters: colours and sprites must be on the images, and the frame
                    // finished, before the camera captures them.
                    SetupColors(kicker.Avatar);
                    yield return AssignBodyparts(kicker.Avatar, assetBundle);
                    yield return new WaitForEndOfFrame();
                    CacheFussballspieler(kicker);

                    var progress = progressAction;
                    if (progress != null)
                    {
                        progress(i + 1);
                    }
                }

                // Without a callback the batch ends here, leaving unused assets loaded and the
                // sprite cache filled.
                if (callback == null) yield break;
                yield return Resources.UnloadUnusedAssets();
                // Cleared after unloading so the next batch reloads sprites rather than reusing
                // released ones.
                Cache.Clear();
                callback();
            }
            finally
            {
                BusyNotifier.SetToDone(this);
            }
        }

        /// <summary>
        /// Frees the pool entry and cache slot of each listed id; unknown ids are skipped, and
        /// EnemyGuids is left unchanged.
        /// </summary>
        public void RemoveTeamAvatareFromCache(IList<Guid> fussballspielerIds)
        {
            for (var i = 0; i < fussballspielerIds.Count; i++)
            {
                var id = fussballspielerIds[i];
                if (RenderTextureCache != null && RenderTextureCache.Any() && FussballspielerCache != null && FussballspielerCache.ContainsKey(id))
                {
                    RenderTextureCache
                        .Find(entry => entry == FussballspielerCache[id])
                        .InUse = false;
                }
                if (FussballspielerCache != null && FussballspielerCache.ContainsKey(id))
                {
                    FussballspielerCache.Remove(id);
                }
            }
        }

        /// <summary>
        /// Copies only these six fields; any other Fussballspieler members keep their defaults.
        /// </summary>
        static Fussballspieler ConvertSpielberichtFussballspielerToFussballspieler(SpielberichtFussballspieler fussballspieler)
        {
            var kicker = new Fussballspieler();
            kicker.Avatar = fussballspieler.Avatar;
            kicker.Id = fussballspieler.Id;
            kicker.Position = fussballspieler.Position;
            kicker.Nachname = fussballspieler.Nachname;
            kicker.Vorname = fussballspieler.Vorname;
            kicker.Spielerstaerke = fussballspieler.Spielerstaerke;
            return kicker;
        }

        void Init()
        {
            EnemyGuids = new List<Guid>();
            RenderTextureCache = new List<RenderTextureCacheEntry>();

            // Each entry allocates its own texture from the serialized size and format.
            for (var i = 0; i < RenderTextureCacheSize; i++)
            {
                RenderTextureCache.Add(new RenderTextureCacheEntry(RenderTextureWidth, RenderTextureHeight, RenderTextureDepth, RenderTextureFormat));
            }

            // Keys must match fussballspielerMapping exactly; both tables drive AssignBodyparts.
            partMapping = new Dictionary<string, Image>();
            partMapping.Add("augen", Augen);
            partMapping.Add("bart", Bart);
            partMapping.Add("brauen", AugenBrauen);
            partMapping.Add("haare", Haare);
            partMapping.Add("haare_hinten", HinterHaare);
            partMapping.Add("hals", Hals);
            partMapping.Add("kopf", Kopf);
            partMapping.Add("mund", Mund);
            partMapping.Add("nase", Nase);
            partMapping.Add("ohren", Ohren);
            partMapping.Add("trikots", Trikot);
            partMapping.Add("trikotSponsor", Sponsor);

            // create a separate copy of each material so the material modifications are only applied to the corresponding image
            HinterHaare.material = new Material(HinterHaare.material.shader);
            Hals.material = new Material(Hals.material.shader);
            Ohren.material = new Material(Ohren.material.shader);
            Kopf.material = new Material(Kopf.material.shader);
            Nase.material = new Material(Nase.material.shader);
            Mund.material = new Material(Mund.material.shader);
            Bart.material = new Material(Bart.material.shader);
            Augen.material = new Material(Augen.material.shader);
            AugenBrauen.material = new Material(AugenBrauen.material.shader);
            Haare.material = new Material(Haare.material.shader);
            Trikot.material = new Material(Trikot.material.shader);
            Sponsor.material = new Material(Sponsor.material.shader);
        }

        /// <summary>
        /// Returns the first free entry in list order and marks it InUse right away, so the caller
        /// must bind it in FussballspielerCache or free it again. A null result means every entry
        /// is taken.
        /// </summary>
        RenderTextureCacheEntry GetFreeRenderTexture()
        {
            foreach (var item in RenderTextureCache)
            {
                if (!item.InUse)
                {
                    item.InUse = true;
                    return item;
                }
            }

            // null indicates no parking spot available. See this as indicator to expand RenderTextureCache.
            return null;
        }

        /// <summary>
        /// Renders whatever the part images currently show into a pool entry and binds it to the
        /// player id; an id that is already cached is left untouched.
        /// </summary>
        void CacheFussballspieler(Fussballspieler fussballspieler)
        {
            if (FussballspielerCache.ContainsKey(fussballspieler.Id))
            {
                return;
            }

            // GO need to be active to render it
            RenderTextureCanvas.gameObject.SetActive(true);

            var freeRenderTexture = GetFreeRenderTexture();

            // Pool exhausted: grows by exactly one entry. With 33 busy entries, the warning prints
            // 33 and the pool becomes 34.
            if (freeRenderTexture == null)
            {
                Debug.LogWarning("FussballspielerBuilder: No more available rendertextures! Increasing cache by 1. Total Cachesize: " + RenderTextureCache.Count);
                freeRenderTexture = new RenderTextureCacheEntry(RenderTextureWidth, RenderTextureHeight, RenderTextureDepth, RenderTextureFormat);
                freeRenderTexture.InUse = true;
                RenderTextureCache.Add(freeRenderTexture);
            }

            // A reused texture is renamed for each new owner in the format Vorname_Nachname_Id.
            freeRenderTexture.RenderTexture.name = fussballspieler.Vorname + "_" + fussballspieler.Nachname + "_" + fussballspieler.Id;

            RenderTextureCamera.targetTexture = freeRenderTexture.RenderTexture;

            // The camera is enabled only around the manual Render call; an enabled Unity camera
            // would otherwise keep rendering every frame.
            RenderTextureCamera.enabled = true;
            RenderTextureCamera.Render();
            RenderTextureCamera.enabled = false;

            FussballspielerCache.Add(fussballspieler.Id, freeRenderTexture);
            // The canvas is hidden again once the texture holds the image.
            RenderTextureCanvas.gameObject.SetActive(false);

            // clean up
            foreach (var item in partMapping)
            {
                // Sprites are cleared so the next avatar starts blank; material colours persist
                // until the next SetupColors.
                item.Value.sprite = null;
            }
        }

        /// <summary>
        /// Any Ethnie value not listed falls to the default branch and uses KaukasichPaletten.
        /// </summary>
        EthnicityColorProvider GetEthnicityColorProvider(Ethnie ethnie)
        {
            switch (ethnie)
            {
                case Ethnie.Afrikaner:
                    return AfrikanerPaletten;
                case Ethnie.Afroamerikaner:
                    return AfroAmerikanerPaletten;
                case Ethnie.Nordische:
                    return NordischPaletten;
                case Ethnie.Kaukasische:
                    return KaukasichPaletten;
                case Ethnie.Asiaten:
                    return AsiatischPaletten;
                case Ethnie.Suedlaendisch:
                    return SuedlaenderPaletten;
                default:
                    return KaukasichPaletten;
            }
        }

        void SetupColors(FussballspielerAvatar avatar)
        {
            // The avatar's colour fields are indices into the chosen provider's palettes; skin and
            // hair each yield colour, brightness and contrast from one index.
            var ethnicityColorProvider = GetEthnicityColorProvider(avatar.Ethnie);

            var hautfarbe = ethnicityColorProvider.GetSkinColor(avatar.Hautfarbe);
            var helligkeitHaut = ethnicityColorProvider.GetSkinBrightness(avatar.Hautfarbe);
            var kontrastHaut = ethnicityColorProvider.GetSkinContrast(avatar.Hautfarbe);

            var haarfarbe = ethnicityColorProvider.GetHairColor(avatar.Haarfarbe);
            var helligkeitHaar = ethnicityColorProvider.GetHairBrightness(avatar.Haarfarbe);
            var kontrastHaar = ethnicityColorProvider.GetHairContrast(avatar.Haarfarbe);

            var haarfx1 = ethnicityColorProvider.GetHairFx1Color(avatar.HaarFx1farbe);
            var haarfx2 = ethnicityColorProvider.GetHairFx2Color(avatar.HaarFx2farbe);

            var augenfarbe = ethnicityColorProvider.GetEyeColor(avatar.Augenfarbe);

            var lippenfarbe = ethnicityColorProvider.GetLipColor(avatar.Lippenfarbe);

            var trikotColor = EthnicityColorProvider.GetColorFromPalette(TrikotPalette, 0, 1);
            var trikotFxColor = EthnicityColorProvider.GetColorFromPalette(TrikotPalette, 1, 1);

            UpdateAugenMaterial(Augen, hautfarbe, helligkeitHaut, hautfarbe, augenfarbe);
            UpdateSkinMaterial(Hals, hautfarbe, helligkeitHaut, kontrastHaut);
            UpdateSkinMaterial(Ohren, hautfarbe, helligkeitHaut, kontrastHaut);
            UpdateSkinMaterial(Kopf, hautfarbe, helligkeitHaut, kontrastHaut);
            UpdateSkinMaterial(Nase, hautfarbe, helligkeitHaut, kontrastHaut);
            UpdateHairMaterial(HinterHaare, haarfarbe, helligkeitHaar, kontrastHaar, haarfx1, haarfx2);
            UpdateHairMaterial(Bart, haarfarbe, helligkeitHaar, kontrastHaar, haarfx1, haarfx2);
            UpdateHairMaterial(Haare, haarfarbe, helligkeitHaar, kontrastHaar, haarfx1, haarfx2);
            UpdateHairMaterial(AugenBrauen, haarfarbe, helligkeitHaar, kontrastHaar, haarfx1, haarfx2);
            UpdateMundMaterial(Mund, hautfarbe, helligkeitHaut, hautfarbe, lippenfarbe);
            UpdateTrikotMaterial(Trikot, trikotColor, trikotFxColor);
        }

        /// <summary>
        /// Property names must match the shader on the image's material; SetColor on a name the
        /// shader lacks has no visible effect.
        /// </summary>
        void UpdateAugenMaterial(Image image, Color skinColor, Color skinBrightness, Color skinContrast, Color eyeColor)
        {
            var material = image.material;
            material.SetColor("_SkinColor", skinColor);
            material.SetColor("_SkinBrightness", skinBrightness);
            material.SetColor("_SkinContrast", skinContrast);
            material.SetColor("_EyeColor", eyeColor);
        }

        void UpdateSkinMaterial(Image image, Color skinColor, Color skinBrightness, Color skinContrast)
        {
            var material = image.material;
            material.SetColor("_SkinColor", skinColor);
            material.SetColor("_SkinBrightness", skinBrightness);
            material.SetColor("_SkinContrast", skinContrast);
        }

        void UpdateHairMaterial(Image image, Color hairColor, Color hairBrightness, Color hairContrast, Color hairFx1Color, Color hairFx2Color)
        {
            var material = image.material;
            material.SetColor("_HairColor", hairColor);
            material.SetColor("_HairBrightness", hairBrightness);
            material.SetColor("_HairContrast", hairContrast);
            material.SetColor("_Fx1Color", hairFx1Color);
            material.SetColor("_Fx2Color", hairFx2Color);
        }

        void UpdateMundMaterial(Image image, Color skinColor, Color skinBrightness, Color skinContrast, Color lipColor)
        {
            var material = image.material;
            material.SetColor("_SkinColor", skinColor);
            material.SetColor("_SkinBrightness", skinBrightness);
            material.SetColor("_SkinContrast", skinContrast);
            material.SetColor("_LipColor", lipColor);
        }

        /// <summary>
        /// Writes _Color and _FxColor rather than the skin or hair properties used by the face
        /// parts.
        /// </summary>
        void UpdateTrikotMaterial(Image image, Color trikotColor, Color trikotFxColor)
        {
            var material = image.material;
            material.SetColor("_Color", trikotColor);
            material.SetColor("_FxColor", trikotFxColor);
        }

        /// <summary>
        /// For each part key, looks up the avatar's id for that part and hides the image when the
        /// id is 0. Otherwise it builds the resource name and loads the sprite from the static
        /// cache, the given bundle or AssetBundleManager. It then shows the image with that sprite,
        /// or hides it when the sprite is null.
        /// </summary>
        IEnumerator AssignBodyparts(FussballspielerAvatar avatar, AssetBundles.LoadedAssetBundle assetBundle)
        {
            foreach (var bodyPart in fussballspielerMapping.Keys)
            {
                Sprite bodyPartSprite = null;

                if (fussballspielerMapping.ContainsKey(bodyPart))
                {
                    // The key was taken from the same dictionary, so this lookup always succeeds.
                    var bodyPartId = fussballspielerMapping[bodyPart](avatar);
                    if (bodyPartId == 0)
                    {
                        partMapping[bodyPart].gameObject.SetActive(false);
                        continue;
                    }

                    // create name for resource, <collection>_<type>_<id>
                    var bodyPartName = "avatarsystem_" + bodyPart + "_" + bodyPartId.ToString("000");
                    // Ids are zero-padded to three digits and the name is lowercased, for example
                    // trikotSponsor with id 7 becomes avatarsystem_trikotsponsor_007.
                    bodyPartName = bodyPartName.ToLower();

                    // load the sprite from the internal cache. If it's not found load it from the appropriate asset bundle
                    if (!Cache.ContainsKey(bodyPartName))
                    {
                        if (assetBundle != null && assetBundle.m_AssetBundle != null)
                        {
                            // Loads synchronously; a null result is cached as well, so that part
                            // stays hidden until Cache is cleared.
                            Cache.Add(bodyPartName, assetBundle.m_AssetBundle.LoadAsset<Sprite>(bodyPartName));
                        }
                        else
                        {
                            // load the sprite from the currently active assetbundle
                            var request = AssetBundles.AssetBundleManager.LoadAssetAsync("assets", bodyPartName, typeof(Sprite));
                            // Polls once per frame until the async load finishes.
                            while (!request.IsDone())
                            {
                                yield return null;
                            }

                            bodyPartSprite = request.GetAsset<Sprite>();

                            // sprite could not be loaded, maybe a texture was created?
                            if (bodyPartSprite == null)
                            {
                                var texture = request.GetAsset<Texture2D>();
                                if (texture == null)
                                {
                                    Debug.LogError("No graphic asset (sprite or texture) could be found in avatarsystem , " + bodyPartName);
                                    // Leaves the whole loop, so the remaining parts in key order
                                    // are not updated for this avatar.
                                    break;
                                }

                                // Wraps the full texture with its pivot at the bottom-left corner.
                                bodyPartSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                            }

                            Cache.Add(bodyPartName, bodyPartSprite);
                        }
                    }

                    bodyPartSprite = Cache[bodyPartName];
                }

                if (bodyPartSprite == null)
                {
                    // player doesn't use this body part - disable the image
                    partMapping[bodyPart].gameObject.SetActive(false);
                }
                else
                {
                    // player uses this body part - enable the image and assign the sprite
                    partMapping[bodyPart].gameObject.SetActive(true);
                    partMapping[bodyPart].sprite = bodyPartSprite;
                }
            }
        }
    }
}
