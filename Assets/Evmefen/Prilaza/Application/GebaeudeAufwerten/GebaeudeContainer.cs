/*
 * ScriptableObject asset, creatable from the asset menu, holding every building configuration,
 * looked up by a building's unique id.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using UnityEngine;
using System.Linq;

namespace Evmefen.Prilaza.Application.GebaeudeAufwerten
{
  [CreateAssetMenu(fileName = "GebaeudeContainer")]
  public class GebaeudeContainer : ScriptableObject
  {
    public List<GebaeudeConfig> GebaeudenConfigs;

    public void GetGebaeudeConfig(Gebaeude gebaeude, Action<GebaeudeConfig> callback)
    {
      // The callback runs synchronously with the first matching config, or null when none matches.
      callback(GebaeudenConfigs.FirstOrDefault(e => e.GebaeudeUniqueId.Equals(gebaeude.UniqueId)));
    }
  }
}
