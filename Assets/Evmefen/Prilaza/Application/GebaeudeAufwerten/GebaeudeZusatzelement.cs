/*
 * Serializable extra element for a stage: a name and a position, defaulting to an empty name at
 * the origin.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Application.GebaeudeAufwerten
{
  [System.Serializable]
  public class GebaeudeZusatzelement
  {
    public string Name;
    public Vector3 Position;

    public GebaeudeZusatzelement()
    {
      Name = string.Empty;
      Position = Vector3.zero;
    }
  }
}
