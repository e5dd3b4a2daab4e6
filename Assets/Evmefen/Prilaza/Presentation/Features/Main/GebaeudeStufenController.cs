/*
 * Applies a building's current stage to its 3D exterior. The stage config is requested from
 * IGebauedeProvider; when it arrives through the callback, the stage's label position, main mesh
 * and shadow mesh are written to the building view found through IBuildingViewProvider.
 * UpdateGebaeudeStufe is static, so it works without a controller instance. Init also calls it,
 * then shows the view and registers a TouchKit tap recognizer, which Exit removes again.
 */
using System;
using Evmefen.Prilaza.Application.GebaeudeAufwerten;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation.ShadowGeneration;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class GebaeudeStufenController : BaseController<GebaeudeStufenView>
    {
        private TKTapRecognizer tapRecognizer;

        public static void UpdateGebaeudeStufe(GebaeudeWrapper gebaeudeWrapper)
        {
            IoC.Get<IGebauedeProvider>()
                .GetGebaeudeConfig(gebaeudeWrapper.Entity,
                    config =>
                    {
                        OnGebaeudeConfigLoaded(gebaeudeWrapper, config);
                    });
        }

        public void Init(GebaeudeWrapper gebaeudeWrapper)
        {
            base.Init();
            view.Init();
            
            UpdateGebaeudeStufe(gebaeudeWrapper);

            view.Show(gebaeudeWrapper);
            Show();

            RegisterTap();
        }

        public override void Exit(Action onExitEnded)
        {
            // Removed before the base exit, so the recognizer no longer stays in TouchKit after
            // the controller leaves.
            TouchKit.removeGestureRecognizer(tapRecognizer);

            base.Exit(onExitEnded);
        }

        /// <summary>
        /// Each missing piece (building view, ShadowMapper, its MeshFilter, stage) ends the update
        /// without changes. Only a missing ShadowMapper is logged.
        /// </summary>
        private static void OnGebaeudeConfigLoaded(GebaeudeWrapper gebaeudeWrapper, GebaeudeConfig config)
        {
            var buildingExteriorView = IoC.Get<IBuildingViewProvider>().GetBuilding(gebaeudeWrapper);
            if (buildingExteriorView == null)
            {
                return;
            }

            var shadowMapper = buildingExteriorView.GetComponentInChildren<ShadowMapper>();
            if (shadowMapper == null)
            {
                Debug.LogError("ShadowMapper is missing, Gebaeude shadow mesh can not be found");
                return;
            }

            var shadowMeshFilter = shadowMapper.GetComponent<MeshFilter>();
            if (shadowMeshFilter == null)
            {
                return;
            }

            var stufe = config.GetGebaeudeStufe(gebaeudeWrapper);
            if (stufe == null)
            {
                return;
            }

            // Labelposition ist immer mit dabei
            buildingExteriorView.SetNewLabelPosition(stufe.LabelPosition);

            // GebaeudeMesh prüfen ob Wert da ist
            if (stufe.StufeMesh != null)
            {
                // The stage mesh goes onto the MeshFilter next to the ShadowMapper. Without a
                // StufeMesh, the shadow mesh below is not applied either.
                shadowMeshFilter.sharedMesh = stufe.StufeMesh;

                // gibt es ein Schatten-Mesh
                if (stufe.ShadowStufeMesh != null)
                {
                    // Includes inactive children. Every MeshFilter whose object name contains
                    // Shadow (case-sensitive) gets the shadow mesh, and then shadows are
                    // recalculated through the UpdateShadows event.
                    var meshFilters = buildingExteriorView.GetComponentsInChildren<MeshFilter>(true);

                    foreach (var meshFilter in meshFilters)
                    {
                        if (meshFilter.gameObject.name.Contains("Shadow"))
                        {
                            meshFilter.sharedMesh = stufe.ShadowStufeMesh;
                        }
                    }

                    IoC.Get<IEventSystem>().Notify(MainEvents.UpdateShadows);
                }
            }
        }

        private void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += r => { };

            TouchKit.addGestureRecognizer(tapRecognizer);
        }
    }
}
