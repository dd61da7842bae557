/*
 * Handles the main menu buttons. Play shows a loading image, waits 0.4 seconds, shows an
 * interstitial ad and then loads level selection. Other buttons open rating, more-apps,
 * feedback-mail or privacy links, or quit the app. The click sound plays only when this object has
 * an AudioSource.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public AudioClip clickSound;
	public GameObject Loading_Image;
    public AudioSource audiosourceoff;

	// Use this for initialization
	void Start ()
	{		
        
	}

	public void PlayButton_OnClickListener ()
	{
		if(GetComponent<AudioSource>()!= null)
		{
			GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
        Loading_Image.SetActive(true);
        StartCoroutine(delayAd());
        
	}
    /// <summary>
    /// The short wait leaves time for the loading image to show before the ad and the scene load.
    /// </summary>
    IEnumerator delayAd()
    {
        yield return new WaitForSeconds(.4f);
        AdNetwork.showAdMobInterstitial();
        Application.LoadLevel("LevelSelection");
    }

	public void MoreButton_OnClickListener ()
	{
		if(GetComponent<AudioSource>()!= null)
		{
			GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
		Application.OpenURL(AdNetwork.moreAppsLink());
	}

	public void FeedbackButton_OnClickListener ()
	{
		SendFeedbackMail();
	}


	public void Exit_YesButton_OnClickListener ()
	{
		Application.Quit ();
	}

	public void Exit_NoButton_OnClickListener ()
	{
	
	}

	public void SendFeedbackMail()
	{
		Application.OpenURL ("mailto:feedback@studio.example?subject=Construction%20Vehicles%20Feedback");
	}


	public void PopUpButton()
	{

		Application.OpenURL ("http://studio.example/privacy.html");

	}
   
   public void RateUS()
   {
	Application.OpenURL(AdNetwork.rateUsLink());
   }


}
