/*
 * Rotates an object relative to its starting local rotation. In MouseXAndY mode it ignores the
 * mouse and adds fixed steps to yaw and pitch each frame, so the object drifts on its own at a
 * rate tied to frame rate. The single-axis modes add mouse movement times sensitivity instead.
 * ClampAngle wraps and clamps each angle before it becomes a quaternion.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public RotationAxes axes = RotationAxes.MouseXAndY;

    public float sensitivityX = 5f;

    public float sensitivityY = 5f;

    public float minimumX = -360f;

    public float maximumX = 360f;

    public float minimumY = -60f;

    public float maximumY = 60f;

    private float rotationX;

    private float rotationY;

    private Quaternion originalRotation;

    /// <summary>
    /// Degrees added per frame in MouseXAndY mode: pitch reaches the -60 limit after about 1000
    /// frames and then holds.
    /// </summary>
    private float lastInputX = 0.08f;

    private float lastInputY = -0.06f;


    private void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            if ( lastInputX != 0 || lastInputY != 0)
            {
                rotationX += lastInputX;
                rotationY += lastInputY;
                // Yaw wraps instead of stopping: just past 360, ClampAngle subtracts 360, so
                // 360.04 becomes 0.04.
                this.rotationX = ClampAngle(this.rotationX, this.minimumX, this.maximumX);
                this.rotationY = ClampAngle(this.rotationY, this.minimumY, this.maximumY);
                Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
                Quaternion yQuaternion = Quaternion.AngleAxis(this.rotationY, Vector3.left);
                transform.localRotation = this.originalRotation * xQuaternion * yQuaternion;
            }
           

        }
        else if (this.axes == RotationAxes.MouseX)
        {
            this.rotationX += Input.GetAxis("Mouse X") * this.sensitivityX;
            this.rotationX = ClampAngle(this.rotationX, this.minimumX, this.maximumX);
            Quaternion xQuaternion = Quaternion.AngleAxis(this.rotationX, Vector3.up);
            transform.localRotation = this.originalRotation * xQuaternion;
        }
        else
        {
            this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
            this.rotationY = ClampAngle(this.rotationY, this.minimumY, this.maximumY);
            Quaternion yQuaternion = Quaternion.AngleAxis(this.rotationY, Vector3.left);
            transform.localRotation = this.originalRotation * yQuaternion;
        }
    }

    private void Start()
    {
        if (GetComponent<Rigidbody>())
        {
            // Freezing rotation keeps physics from changing the rotation this script sets.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        this.originalRotation = transform.localRotation;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Only one 360 correction happens before the clamp: 370 becomes 10, while 800 becomes 440
        // and is clamped to max.
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public enum RotationAxes
    {
        MouseXAndY,
        MouseX,
        MouseY
    }
}
