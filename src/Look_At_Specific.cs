/*
 * Turns toward the target in LateUpdate, after other objects have moved that frame.
 */
using UnityEngine;

public class Look_At_Specific : MonoBehaviour {

    public GameObject To_Look_At;
	// Use this for initialization
	void Start () 
    {
	
	}
	void LateUpdate () 
    {
        transform.LookAt(To_Look_At.transform);
	}
}
