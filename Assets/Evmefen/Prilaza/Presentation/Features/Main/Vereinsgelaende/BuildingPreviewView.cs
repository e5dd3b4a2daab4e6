/*
 * Builds the placement preview of one building: the building model lifted above the ground, a
 * footprint tile, and a translucent cube sized to the footprint that also serves as the box
 * collider. Init resolves the building config asynchronously and builds the elements only in its
 * callback, so GebaeudeInstance and Tile stay null until the config arrives. UpdateView moves the
 * preview and tints the cube red while overlapping, green otherwise.
 */
#region

using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Prilaza.Application.GebaeudeAufwerten;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    /// <summary>
    /// Constructs and sets all preview elements, including box-collider-resizing
    /// </summary>
    public class BuildingPreviewView : MonoBehaviour
    {
        public GameObject Cube;
        public Transform HoverUiTarget;
        public string UniqueId { get; private set; }

        public GameObject TilePrefab;

        public GameObject Tile;
        public GameObject GebaeudeInstance;

        public VereinsgelaendeVector CurrentPosition
        {
            get
            {
                var localPosition = transform.position;
                // Floors world x and z into grid cells; with grid size 10, a position of (25, 0,
                // -5) gives cell (2, -1).
                return new VereinsgelaendeVector(Mathf.FloorToInt(localPosition.x / gridElementSize),
                    Mathf.FloorToInt(localPosition.z / gridElementSize));
            }
        }

        private const float PreviewHeight = 10;
        private const float PreviewBoxHeight = 20;
        private int gridElementSize = 10;

        public void Init(Gebaeude gebaeude, int gridElementSize, GameObject placeHolderPrefab)
        {
            this.gridElementSize = gridElementSize;
            UniqueId = gebaeude.UniqueId;

            IoC.Get<IGebauedeProvider>().GetGebaeudeConfig(gebaeude, (config) =>
            {
                var asset = config.GebaeudePrefab;
                GebaeudeInstance = VereinsgelaendeMainController.GetGebaeudeGameObject(asset, gebaeude.Size, 1, placeHolderPrefab);

                SetupPreviewElements(gebaeude);
            });
        }

        public void UpdateView(Vector3 newPos, bool isOverlapping)
        {
            transform.position = newPos;
            var cubeColor = isOverlapping ? Color.red : Color.green;
            // Reading material gives this renderer its own material instance, so the tint affects
            // only this preview.
            Cube.GetComponent<MeshRenderer>().material.color = cubeColor.SetAlpha(0.25f);
        }

        public void SetupPreviewElements(Gebaeude currentGebaeude)
        {
            GebaeudeInstance.transform.SetParent(transform, false);
            GebaeudeInstance.transform.localPosition = Vector3.up * PreviewHeight;
            // Places the hover UI at the footprint's right edge; Size.X 2 with grid size 10 puts
            // it at x 20.
            HoverUiTarget.localPosition = Vector3.right * currentGebaeude.Size.X * gridElementSize;

            Tile = Instantiate(TilePrefab);
            Tile.transform.SetParent(transform, false);
            Tile.transform.localPosition = currentGebaeude.Size.GetVector3() * gridElementSize / 2;
            Tile.transform.localScale = new Vector3(currentGebaeude.Size.X, currentGebaeude.Size.Y, 1) * gridElementSize;

            var boxColliderScale = currentGebaeude.Size.GetVector3() * gridElementSize + Vector3.up * PreviewBoxHeight;
            Cube.transform.localScale = boxColliderScale;
            // Half the scale plus PreviewHeight keeps the cube's bottom at PreviewHeight, level
            // with the lifted building, whatever the building's size.
            Cube.transform.localPosition = boxColliderScale / 2 + Vector3.up * PreviewHeight;
        }
    }
}
