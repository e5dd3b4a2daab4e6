/*
 * Serializable configuration for one building: a display name, the unique id used for lookup, a
 * prefab, a model, and stage visuals picked by building level.
 */
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Prilaza.Domain.Entities;
using System.Linq;

namespace Evmefen.Prilaza.Application.GebaeudeAufwerten
{
  [System.Serializable]
  public class GebaeudeConfig
  {
    public string GebaeudeName;
    public string GebaeudeUniqueId;
    public List<GebaeudeStufe> GebaeudeStufen;
    public GameObject GebaeudePrefab;
    public GameObject GebaeudeModel;

    public GebaeudeConfig()
    {
      GebaeudeUniqueId = string.Empty;
      // Starts with an empty stage list so GetGebaeudeStufe can search it without a null check.
      GebaeudeStufen = new List<GebaeudeStufe>();
    }

    public GebaeudeStufe GetGebaeudeStufe(GebaeudeWrapper gebaeudeWrapper)
    {
      // search for the stufe of the current level, or the last lower stufe if there is none
      var gebaeudeStufe = GebaeudeStufen.LastOrDefault(e => e.GebaeudeStufeId == gebaeudeWrapper.CurrentGebaeudeLevel);

      if (gebaeudeStufe == null)
      {
        // The fallback takes the last stage in list order whose id is at most the level. With
        // stages 1, 3, 5 in that order and level 4, stage 3 is returned; with level 0, the result
        // is null.
        gebaeudeStufe = GebaeudeStufen.LastOrDefault(e => e.GebaeudeStufeId <= gebaeudeWrapper.CurrentGebaeudeLevel);
      }
      return gebaeudeStufe;
    }
  }
}
