using UnityEngine;

/// <summary>
/// Level selection: a first run unlocks level 1, the levels above the highest unlocked show their
/// lock, and an unlocked level's button starts that level.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	public AudioClip clickSound;
	public GameObject loading;
	public GameObject[] Lock_Images;	// one per level button, level 1 first

	void Start ()
	{
		if (PlayerPrefs.GetInt ("unlocking_no_pref") == 0) {
			PlayerPrefs.SetInt ("unlocking_no_pref", 1);
			PlayerPrefs.Save ();
		}
		for (int level = 1; level <= Lock_Images.Length; level++)
			Lock_Images [level - 1].SetActive (level > PlayerPrefs.GetInt ("unlocking_no_pref"));
	}

	public void LevelButton_OnClickListener (int level)
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().PlayOneShot (clickSound);
		}
		if (level > PlayerPrefs.GetInt ("unlocking_no_pref"))
			return;
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.Save ();
		loading.SetActive (true);
		Application.LoadLevel ("GamePlay");
	}
}
