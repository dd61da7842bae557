/*
 * Sets up the level-end screen from values saved in PlayerPrefs and handles its buttons. Start
 * chooses between the rating dialog and the main dialogue, and between game-over and
 * level-complete text. On a completed level it also raises the highest unlocked level. The button
 * handlers play a click through the main camera's AudioSource and load the next scene, and the
 * Next handler also moves the saved Level forward.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour
{
	public AudioClip clickSound;
	public GameObject homeButton;
	public GameObject RefreshButton;
    public GameObject NextButton;
    public GameObject RateDialog;
	public GameObject RateDialogYesButton;
	public GameObject RateDialogNoButton;
    public GameObject overText;
    public GameObject CompleteText;
    public GameObject dialogue;
    public GameObject TimesUptext;
    public GameObject loading;
   
    void Awake () {
        
        
	}

	// Use this for initialization
	void Start ()
	{
		// A "rate" value of 1 is stored once the player taps Yes on the rating dialog, and from
		// then on the dialog is skipped.
		if (PlayerPrefs.GetInt ("rate") == 1) {
			RateDialog.SetActive (false);
            dialogue.SetActive(true);
	    } else {
			RateDialog.SetActive (true);
            dialogue.SetActive(false);
           
		}

        if (PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
        {

            overText.SetActive(true);
            CompleteText.SetActive(false);
            NextButton.SetActive(false);
            if(PlayerPrefs.GetInt("timeUp") == 1)
            {
                TimesUptext.SetActive(true);
            }
        }
        else
        {
            overText.SetActive(false);
            TimesUptext.SetActive(false);
            CompleteText.SetActive(true);
            NextButton.SetActive(true);
            // Progress is unlocked only when the level just finished is the highest one unlocked,
            // so replaying an earlier level changes nothing. For example, unlocking 5 and Level 5
            // gives 6. Values of 12 or more are held at 12.
            if(PlayerPrefs.GetInt("unlocking_no_pref") == PlayerPrefs.GetInt("Level"))
            {
                if(PlayerPrefs.GetInt("unlocking_no_pref") <= 11)
                {
                    PlayerPrefs.SetInt("unlocking_no_pref",PlayerPrefs.GetInt("unlocking_no_pref")+1);
                    PlayerPrefs.Save();
                }
                else
                {

                    PlayerPrefs.SetInt("unlocking_no_pref", 12);
                }
            }
        }
        Debug.Log("pref" + PlayerPrefs.GetInt("Level"));
	}
    void Update()
    {
    }

	public void homeButton_OnClickListener ()
	{
	Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        loading.SetActive(true);
		Application.LoadLevel ("Home");
	}

	public void RefreshButton_OnClickListener ()
	{

		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        loading.SetActive(true);
        Application.LoadLevel("GamePlay");
	}

    public void NextButton_OnClickListener()
    {
     Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Debug.Log("im");
        // Level 12 wraps back to 1 and goes to level selection after an interstitial. Any other
        // level is raised by one and the GamePlay scene is reloaded.
        if (PlayerPrefs.GetInt("Level") != 12)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            PlayerPrefs.Save();

            Application.LoadLevel("GamePlay");
        }
        else if(PlayerPrefs.GetInt("Level") ==12)
        {

            PlayerPrefs.SetInt("Level",1);
            PlayerPrefs.Save();
            AdNetwork.showAdMobInterstitial();
            Application.LoadLevel("LevelSelection");
        }
      loading.SetActive(true);
     
    }

	public void RateDialogYesButton_YesButton_OnClickListener ()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		Application.OpenURL(AdNetwork.rateUsLink());
		PlayerPrefs.SetInt ("rate", 1);
		PlayerPrefs.Save ();
		RateDialog.SetActive (false);
	    dialogue.SetActive(true);
	}

	public void RateDialogNoButton_NoButton_OnClickListener ()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		RateDialog.SetActive (false);
        dialogue.SetActive(true);
	}

	/// <summary>
	/// Steps a saved counter through 0, 1 and 2 and then back to 0. The rating dialog is shown only
	/// when the counter is 0, so it appears on one call in three.
	/// </summary>
	private void Manage_Rate_Us()
	{
		switch (PlayerPrefs.GetInt ("Rate_us_bool_manager")) {
		case 0:
			{

				RateDialog.SetActive (true);
				dialogue.SetActive(false);
				PlayerPrefs.SetInt ("Rate_us_bool_manager",PlayerPrefs.GetInt ("Rate_us_bool_manager")+1);
				break;
			}
		case 1:
			{
				Debug.Log ("rate us");
				RateDialog.SetActive (false);
				dialogue.SetActive(true);
				PlayerPrefs.SetInt ("Rate_us_bool_manager",PlayerPrefs.GetInt ("Rate_us_bool_manager")+1);

					break;
				}
		case 2:
			{
				PlayerPrefs.SetInt ("Rate_us_bool_manager",0);
				Debug.Log ("rate us");
				RateDialog.SetActive (false);
				dialogue.SetActive(true);
				break;
			}
		}

		Debug.Log ("rtttt" + PlayerPrefs.GetInt ("Rate_us_bool_manager"));
	}
   
   
}
