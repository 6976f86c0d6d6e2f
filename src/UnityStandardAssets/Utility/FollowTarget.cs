/*
 * Keeps its object at a fixed offset from a target found by the Player tag. Update looks the
 * target up when none is set, and also every frame while Constants.activePlayer is 0 or 2.
 * LateUpdate moves the object after other scripts' Update calls, and StopCamera clears the target.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);


        public void Update()
        {
            if (!target)
            {
                if (PlayerPrefs.GetInt("GameMode", 0) == 0 || PlayerPrefs.GetInt("GameMode", 1) == 1)
                {
                    target = GameObject.FindGameObjectWithTag("Player").transform;
                }
            }
            if(Constants.activePlayer == 0 || Constants.activePlayer == 2)
            {
                target = GameObject.FindGameObjectWithTag("Player").transform;
            }
        }

        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = target.position + offset;
            }
        }
        public void StopCamera()
        {
            target = null;
        }
    }
}
