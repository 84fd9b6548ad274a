using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField]
        private bool m_DetachChildren;            // Whether or not to detach children before destroying the gameobject.

        [SerializeField]
        private float m_TimeOut = 1.0f;           // The amount of time to wait before destroying the gameobject.

        // Use this for initialization
        private void Awake()
        {
            // The timer starts in Awake, so m_TimeOut counts from instantiation and must already
            // be set on the prefab.
            Invoke("DestroyNow", m_TimeOut);
        }

        private void DestroyNow()
        {
            if (m_DetachChildren)
            {
                // Detached children stay in the scene and are not destroyed with this object.
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
