using UnityEngine;

/// <summary>
/// The flatbed's load, on the object named "Rocks": disabled until the flatbed reaches its marker,
/// then it releases the rocks it holds so they fall.
/// </summary>
public class DumpRocks : MonoBehaviour
{
    void Start ()
    {
        foreach (Transform rock in transform)
            rock.GetComponent<Rigidbody>().isKinematic = false;
    }
}
