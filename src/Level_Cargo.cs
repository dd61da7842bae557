/*
 * Shows only the objective group for the saved 1-based Level. For example, Level 3 activates index
 * 2. Level 0, or a Level above the array length, throws an index error.
 */
using UnityEngine;

public class Level_Cargo : MonoBehaviour {


    public GameObject[] Level_Objectives;
 	// Use this for initialization

	void Start () 
    {

        for (int activities = 0; activities < Level_Objectives.Length; activities++)
        {
            Level_Objectives[activities].SetActive(false);
            Level_Objectives[PlayerPrefs.GetInt("Level")-1].SetActive(true);
            Debug.Log(Level_Objectives[PlayerPrefs.GetInt("Level") - 1] + "+++");
        }
	}
}
