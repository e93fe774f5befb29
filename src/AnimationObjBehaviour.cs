/*
 * Keeps a GameObject's legacy Animation component running only while one of its renderers is
 * visible to a camera, and switches it off at start.
 */
using UnityEngine;

[System.Serializable]
public class AnimationObjBehaviour : MonoBehaviour
{
		public virtual void Start()
		{
				if (base.gameObject.animation)
				{
						base.gameObject.animation.enabled = false;
				}
		}

		public virtual void OnBecameVisible()
		{
				if (base.gameObject && base.gameObject.animation)
				{
						base.gameObject.animation.enabled = true;
				}
		}

		public virtual void OnBecameInvisible()
		{
				if (base.gameObject && base.gameObject.animation)
				{
						base.gameObject.animation.enabled = false;
				}
		}

		public virtual void Main()
		{
		}
}
