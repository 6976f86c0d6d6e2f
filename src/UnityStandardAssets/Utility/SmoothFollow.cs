using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// The mode 1 camera: like FollowTarget, but it eases towards the target's position plus the offset.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset = new Vector3(0f, 5f, -10f);
        public float damping = 3f;


        public void Update()
        {
            if (!target)
            {
                target = GameObject.FindGameObjectWithTag("Player").transform;
            }
        }

        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = Vector3.Lerp(transform.position, target.position + offset, damping * Time.deltaTime);
            }
        }
        public void StopCamera()
        {
            target = null;
        }
    }
}
