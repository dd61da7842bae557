using UnityEngine;

public class LookAtClass : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Level 9 points the arrow at the "Mud" object; every other level at "NewSpher". Tags are
        // searched every frame.
        if (PlayerPrefs.GetInt("Level") == 9)
        {
            transform.LookAt(GameObject.FindWithTag("Mud").transform);
        }
        else
        {
            transform.LookAt(GameObject.FindWithTag("NewSpher").transform);
        }
	}
}
