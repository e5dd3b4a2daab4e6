/*
 * Each frame, pulls every live particle of the assigned system toward this object's position. The
 * strength comes from ForceCurve over each particle's normalized age, multiplied by Force and by
 * the root's x scale.
 */
namespace Evmefen.Framework.Platform
{
	using UnityEngine;

	public class ParticleAttractor : MonoBehaviour
	{
		public ParticleSystem ParticleSystem;

		public AnimationCurve ForceCurve;

		public float Force = 1.0f;

		private ParticleSystem.Particle[] particles;
		private float canvasScaleModifier;

		private void Start()
		{
			var psMain = this.ParticleSystem.main;
			this.particles = new ParticleSystem.Particle[psMain.maxParticles];
			this.canvasScaleModifier = this.transform.root.localScale.x;
		}

		private void LateUpdate()
		{
			int count = this.ParticleSystem.GetParticles(this.particles);

			for (int i = 0; i < count; i++)
			{
				ParticleSystem.Particle p = this.particles[i];
				// Age runs from 0 at birth to 1 at death; startLifetime 2 and remainingLifetime
				// 0.5 evaluate the curve at 0.75.
				float currentForce = this.ForceCurve.Evaluate(1f - (p.remainingLifetime / p.startLifetime));

				currentForce = currentForce * this.canvasScaleModifier;

				// Writes into the array element, because p is a copy of the Particle struct.
				this.particles[i].position += ((this.transform.position - p.position).normalized * this.Force * currentForce * Time.deltaTime);
			}

			this.ParticleSystem.SetParticles(this.particles, count);
		}
	}
}
