using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Chase camera that trails the target by distance on the ground plane and sits height above
    /// it, easing toward both.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        private Transform target;

        [SerializeField]
        private float rotationDamping;

        [SerializeField]
        private float heightDamping;
        
        [SerializeField]
        private float distance = 10.0f;
        
        [SerializeField]
        private float height = 5.0f;
       
        private void Start() {

        }


        /// <summary>
        /// Runs in LateUpdate so the target has already moved this frame and the camera doesn't lag
        /// a frame behind.
        /// </summary>
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            // Both lerp factors are damping*deltaTime, clamped to 0..1. Zero leaves the angle or
            // height fixed, and 1 or more snaps straight to the wanted value.
            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
            

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // The offset follows the damped yaw, not the target's yaw, so the camera swings round
            // gradually. With distance 10 and yaw 90 it sits 10 units along -x.
            transform.position -= currentRotation*Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

           

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
