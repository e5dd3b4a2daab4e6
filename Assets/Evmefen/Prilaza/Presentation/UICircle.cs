/*
 * UI graphic that draws a filled, optionally squashed circle in place of the default rectangle.
 * OnPopulateMesh keeps a unit-circle triangle list in memory and rebuilds it when Segments
 * changes. It then scales that list into the vertex helper by the radius and half the rect width,
 * mapping UVs so the texture spans the circle. Values from the previous rebuild are kept to decide
 * which steps to redo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation
{
	[RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
	[ExecuteInEditMode]
	public class UICircle : MaskableGraphic
	{
		#region Private members

		private readonly List<Vector2> vertices = new List<Vector2>();
		private int segmentsLastFrame;
		private float radiusLastFrame;

		private Color colorLastFrame = Color.white;

		[SerializeField]
		private Texture m_texture;

		#endregion

		#region Public properties

		public override Texture mainTexture
		{
			get
			{
				// Falls back to the built-in white texture when none is assigned.
				return m_texture == null ? s_WhiteTexture : m_texture;
			}
		}

		public Texture texture
		{
			get
			{
				return m_texture;
			}
			set
			{
				if (m_texture == value)
					return;

				m_texture = value;
				this.SetVerticesDirty();
				this.SetMaterialDirty();
			}
		}

		public float Radius = 0.1f;

		public float CurrentRadius
		{
			get
			{
				return Radius;
			}
			set
			{
				// Changes smaller than 0.0001 are ignored so that near-equal values do not rebuild
				// the mesh; writing the Radius field directly marks nothing dirty.
				if (Math.Abs(Radius - value) < 0.0001f)
				{
					return;
				}

				Radius = value;
				this.SetVerticesDirty();
			}
		}
		public int Segments = 20;
		public float SquashFactorX = 1.0f;
		public float SquashFactorY = 1.0f;

		#endregion
		#region Overridden

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh(vh);
			// When vh holds no more than the base quad's four vertices, the unit circle is
			// regenerated and rescaled so that the circle replaces the quad.
			if (vh.currentVertCount <= 4 || vertices.Count == 0 || Segments != segmentsLastFrame)
			{
				GenerateCircle();
			}

			if (vh.currentVertCount <= 4 || Math.Abs(CurrentRadius - radiusLastFrame) > Mathf.Epsilon || Segments != segmentsLastFrame || this.color != colorLastFrame)
			{
				ScaleVertices(vh);
			}

			radiusLastFrame = CurrentRadius;
			segmentsLastFrame = Segments;
			colorLastFrame = this.color;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds Segments+1 triangles of (previous point, next point, centre) around the unit
		/// circle; the first one starts at the centre and so has no area. Example: 20 segments step
		/// 18 degrees and yield 63 vertices.
		/// </summary>
		private void GenerateCircle()
		{
			vertices.Clear();

			Vector2 currentVertex = Vector2.zero;
			float incrementz = 360.0f / Segments;

			int limit = Segments + 1;

			for (int i = 0; i < limit; i += 1)
			{
				float rad = Mathf.Deg2Rad * (i * incrementz);
				float c = Mathf.Cos(rad);
				float s = Mathf.Sin(rad);

				vertices.Add(currentVertex);
				currentVertex = new Vector2(c, s);
				vertices.Add(currentVertex);
				vertices.Add(Vector2.zero);
			}
		}


		private void ScaleVertices(VertexHelper vh)
		{
			vh.Clear();
			Vector2 size = new Vector2(CurrentRadius, CurrentRadius);
			var vertices = new List<UIVertex>();

			for (int i = 0; i < this.vertices.Count; i += 1)
			{
				UIVertex vert = UIVertex.simpleVert;
				vert.color = this.color;
				float size2 = this.rectTransform.rect.width / 2;
				// Unit positions are scaled by radius times half the rect width before the squash
				// factors apply.
				vert.position = Vector2.Scale(this.vertices[i], size * size2);

				vert.position.x *= SquashFactorX;
				vert.position.y *= SquashFactorY;

				// Maps the unsquashed extent onto 0..1; with width 200 and radius 0.1 the point
				// (10, 0) gets u = 10 / 0.1 / 200 + 0.5 = 1.
				vert.uv0 = (vert.position / CurrentRadius) / (size2 * 2) + Vector3.one / 2;
				vertices.Add(vert);
			}

			vh.AddUIVertexTriangleStream(vertices);
		}

		#endregion
	}

}
