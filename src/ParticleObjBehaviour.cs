/*
 * Turns the GameObject's legacy ParticleEmitter on while one of its renderers is visible and off
 * when none is; the starting state is left as set.
 */
using UnityEngine;

[System.Serializable]
public class ParticleObjBehaviour : MonoBehaviour
{
		public virtual void OnBecameVisible()
		{
				if (base.gameObject && base.gameObject.particleEmitter)
				{
						base.gameObject.particleEmitter.enabled = true;
				}
		}

		public virtual void OnBecameInvisible()
		{
				if (base.gameObject && base.gameObject.particleEmitter)
				{
						base.gameObject.particleEmitter.enabled = false;
				}
		}

		public virtual void Main()
		{
		}
}
