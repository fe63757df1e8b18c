using System;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : UnityEngine.MonoBehaviour
    {
        // The target we are following
        [UnityEngine.SerializeField]
        private UnityEngine.Transform target;
        /// <summary>
        /// This is the fraction of the gap closed per second. At 0 the camera never turns toward
        /// the target's yaw.
        /// </summary>
        [UnityEngine.SerializeField]
        private float rotationDamping;
        /// <summary>
        /// At 0 the camera keeps its own height and never follows the target up or down.
        /// </summary>
        [UnityEngine.SerializeField]
        private float heightDamping;

        // the distance from the target we should follow
        [UnityEngine.SerializeField]
        private float distance = 10f;

        // the height we want the camera to be above the target
        [UnityEngine.SerializeField]
        private float height = 5f;


        private void Start()
        {
        }


        /// <summary>
        /// LateUpdate runs after every Update, so the target has already moved this frame when the
        /// camera follows it.
        /// </summary>
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
            return;

            // Calculate the current rotation angles
            var wantedRotationAngle =target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            // Only yaw and height are smoothed; pitch and roll come from LookAt below. LerpAngle
            // goes from 350 to 10 through 0, a 20 degree turn.
            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = UnityEngine.Mathf.LerpAngle (currentRotationAngle,
                                            wantedRotationAngle, rotationDamping*UnityEngine.Time.deltaTime);

            // Damp the height
            currentHeight =
                UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping *UnityEngine.Time.deltaTime );

            // Convert the angle into a rotation
            var currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // With yaw 0 and distance 10 the camera sits 10 units behind the target along -z. The
            // next line then replaces the height.
            transform.position -= currentRotation * UnityEngine.Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new UnityEngine.Vector3(transform.position.x,currentHeight,transform.position.z);

            // Always look at the target
            transform.LookAt (target);
        }
    }
}
