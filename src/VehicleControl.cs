using UnityEngine;

/// <summary>
/// Drives the vehicle's Rigidbody from the on-screen joystick: a pull up drives forward, sideways
/// steers. Disabled while the flatbed's rocks dump; a kinematic (frozen) body is not driven.
/// </summary>
public class VehicleControl : MonoBehaviour
{
    public JoyStick joyStick;
    public float speed = 5f;

    void Update ()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body.isKinematic)
            return;
        Vector3 pull = joyStick.GetPosition();
        body.velocity = new Vector3(pull.x, 0, pull.y) * speed;
    }

    // Control taken away stops the vehicle instead of leaving it rolling.
    void OnDisable ()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
