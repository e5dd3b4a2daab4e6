/*
 * Serializable visuals for one building stage: a mesh, a shadow mesh, a label position and a list
 * of extra elements. GebaeudeStufeId is the level that GebaeudeConfig.GetGebaeudeStufe matches
 * against.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Application.GebaeudeAufwerten
{
  [System.Serializable]
  public class GebaeudeStufe
  {
    public Mesh StufeMesh;
    public Mesh ShadowStufeMesh;
    public Vector3 LabelPosition;
    public List<GebaeudeZusatzelement> GebaeudeZusatzelements;

    /// <summary>
    /// No constructor sets this field, so it stays 0 unless it is assigned elsewhere or through
    /// serialized data.
    /// </summary>
    public int GebaeudeStufeId;

    /// <summary>
    /// Every constructor creates a fresh empty list of extra elements.
    /// </summary>
    public GebaeudeStufe()
    {
      StufeMesh = null;
      ShadowStufeMesh = null;
      LabelPosition = Vector3.zero;
      GebaeudeZusatzelements = new List<GebaeudeZusatzelement>();
    }

    public GebaeudeStufe(Mesh mesh, Mesh shadowMesh)
    {
      StufeMesh = mesh;
      ShadowStufeMesh = shadowMesh;
      LabelPosition = Vector3.zero;
      GebaeudeZusatzelements = new List<GebaeudeZusatzelement>();
    }

    public GebaeudeStufe(Mesh mesh, Mesh shadowMesh, Vector3 labelPosition)
    {
      StufeMesh = mesh;
      ShadowStufeMesh = shadowMesh;
      LabelPosition = labelPosition;
      GebaeudeZusatzelements = new List<GebaeudeZusatzelement>();
    }
  }
}
