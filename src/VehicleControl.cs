using UnityEngine;

/// <summary>
/// Drives the vehicle's Rigidbody from the on-screen joystick: a pull up drives forward, sideways
/// steers. Disabled while the flatbed's rocks dump; a frozen (kinematic) body ignores the drive.
/// </summary>
public class VehicleControl : MonoBehaviour
{
    public JoyStick joyStick;
    public float speed = 5f;

    void Update ()
    {
        Vector3 pull = joyStick.GetPosition();
        GetComponent<Rigidbody>().velocity = new Vector3(pull.x, 0, pull.y) * speed;
    }

    // Control taken away stops the vehicle instead of leaving it rolling.
    void OnDisable ()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
