/*
 * Runs one level objective as a trigger zone. A zone is finished either by a fixed number of
 * "Stone"-tagged objects entering it, or by a particular vehicle or a "CARCollision" collider
 * reaching it. When a zone is finished it untags or hides itself, switches on NextTarget, and
 * after a delay asks GameController to show the next-objective message. When isLatTraget is set it
 * instead turns off a look-at arrow and sends LevelCompleted. The objectives form a chain through
 * NextTarget, and each zone is shown only once the one before it is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelObjectives : MonoBehaviour 
{
    public float Target;		// Target The Target Stones Loaded In Truck
    private int  Count;        // Count   The Count Of Stones Loaded In Truck  
    public GameObject  Box12;			// If This Object Colllied
    public GameObject  Box21;			// Then This Object ON
    public GameObject  RockGenerator; // after first Collisoin Rock Generator Turned On
    public GameObject  NextTarget;	// NExt Target 
    public bool isLatTraget;	// means if its lAst Ojective
    public Text   Target_Stones;
    public Text   TotalStones;
    public GameObject RedCounterStone;// For Shaking RedInvisible

    /// <summary>
    /// The selected value is only logged in Start.
    /// </summary>
    public enum SelectAnimation { pickup, Drop};
    public SelectAnimation Enum_Vlaue;

    public GameObject pickup_animation;
    public GameObject Drop_animation;

	// Use this for initialization
	void Start () 
	{

        if (Enum_Vlaue == SelectAnimation.pickup)
        {
            Debug.Log("Pick--Up" + gameObject.name);
        }
        else if(Enum_Vlaue ==SelectAnimation.Drop)
        {
            Debug.Log("Drop--Up" + gameObject.name);
        }
        // TotalStones and RedCounterStone are used only when Target_Stones is assigned, so
        // stone-counting zones must set all three.
        if (Target_Stones != null) 
        {
            Target_Stones.text =string.Empty;
			TotalStones.text = 0.ToString();
			Target_Stones.text = Target.ToString();
		}
	}

    void Update()
    {
    }

	void  OnTriggerEnter (Collider col)
    {
        if (col.gameObject.tag == "Stone")
        {		
			Count++;            // Count++

            if (Target_Stones != null)
            {
                TotalStones.text = Count.ToString();
                RedCounterStone.GetComponent<Animation>().Play();
            }

			print (Count + "Stone1");
			// Retagging the stone means it is counted only once, even if it enters this or another
			// zone again.
			col.gameObject.tag = "Untagged";
			// Target is a float and must equal the integer count exactly. With Target 5, the fifth
			// stone completes the zone.
			if(Target == Count)		// if Target Equel To Count
			{
				print (Count+ "StoneComplet");
				gameObject.tag = "Untagged";
                if (NextTarget != null)
                    {
                        NextTarget.SetActive(true);
						gameObject.GetComponent<Collider>().enabled =false;
						gameObject.GetComponent<Renderer>().enabled =false;
                        StartCoroutine(Delay_For_Message());
						foreach (Transform child in  transform) 
							{
								child.gameObject.SetActive(false);
							}
					}

				if(isLatTraget)
				{	
					print ("levelcompletd");
                    GameObject.Find("lookAt_Arrow").GetComponent<LookAtClass>().enabled = false;
					GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelCompleted");
				}
			}
		}


        if (col.gameObject.tag == "car" && col.gameObject.name == "CementedTruck") {
           
            RockGenerator.SetActive(true);                          // turnd on Rock Generatorool
            gameObject.tag = "Untagged";							// Turn Of This TAg	
            StartCoroutine(Change_CamraView());
			if(NextTarget !=null)			// 	Turned On THe Next Target
			{

				NextTarget.SetActive(true);
				gameObject.GetComponent<Collider>().enabled =false;
				gameObject.GetComponent<Renderer>().enabled =false;

				foreach (Transform child in  transform) 
				{
					child.gameObject.SetActive(false);
				}
			}

			if(isLatTraget)
			{
				print ("levelcompletd");
                GameObject.Find("lookAt_Arrow (2)").GetComponent<LookAtClass>().enabled = false;
				GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelCompleted");
			}
		}

        else if (col.gameObject.tag == "car" && col.gameObject.name == "Model_Trucks_Flatbed") {
            GameObject.Find("Rocks").GetComponent<DumpRocks>().enabled = true ;           
			gameObject.tag = "Untagged";
            StartCoroutine(Change_CamraView());

            // Both coroutines start together, so vehicle control is turned off 5 seconds after
            // arrival and back on at 15 seconds.
            StartCoroutine(Controller_Off());
            StartCoroutine(Controller_On());

            Debug.Log("Collision");
			if(NextTarget !=null)
			{

				NextTarget.SetActive(true);
				gameObject.GetComponent<Collider>().enabled =false;
				gameObject.GetComponent<Renderer>().enabled =false;
				foreach (Transform child in  transform) 
				{
					child.gameObject.SetActive(false);
				}
			}

			if(isLatTraget)
			{
				print ("levelcompletd");
                GameObject.Find("lookAt_Arrow (1)").GetComponent<LookAtClass>().enabled = false;
				GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelCompleted");
			}
		}

		if (col.gameObject.tag == "car" && col.gameObject.name == "ForkLift")
        {
			// Box21 is moved under Box12's parent, so it follows whatever carries Box12.
			Box21.transform.parent = Box12.transform.parent;
			gameObject.tag = "Untagged";
            StartCoroutine(Change_CamraView());
			if(NextTarget !=null)
			{

				NextTarget.SetActive(true);
				gameObject.GetComponent<Collider>().enabled =false;
                gameObject.GetComponent<Renderer>().enabled = false;
              StartCoroutine(Delay_For_Message());
				foreach (Transform child in  transform) 
				{
					child.gameObject.SetActive(false);
				}
			}

			if(isLatTraget)
			{
				print ("levelcompletd");
                GameObject.Find("lookAt_Arrow (3)").GetComponent<LookAtClass>().enabled = false;
				GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelCompleted");
			}
		}

		 if (col.gameObject.tag == "CARCollision") 
		{
            if (NextTarget != null)
            {
                NextTarget.SetActive(true);
                gameObject.GetComponent<Renderer>().enabled = false;
                StartCoroutine(Delay_For_Message());
                Debug.Log("showmessage");
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(false);
                }
                if (gameObject.GetComponent<SphereCollider>())
                    gameObject.GetComponent<SphereCollider>().enabled = false;
            }
			else
            {
                if (gameObject.GetComponent<SphereCollider>())
                    gameObject.GetComponent<SphereCollider>().enabled = false;

                gameObject.GetComponent<Renderer>().enabled = false;
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                col.GetComponentInParent<Rigidbody>().isKinematic = true;
            }
			if(isLatTraget)
			{
                col.GetComponentInParent<Rigidbody>().isKinematic = true;
				print ("levelcompletd");
                GameObject.Find("lookAt_Arrow").GetComponent<LookAtClass>().enabled = false;
                GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelCompleted");
			}
		}
	}



	void OnTriggerExit (Collider col){

	}

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(3f);
        Application.LoadLevel("LevelEnd");

        print("Completed");
    }


    IEnumerator Change_CamraView()
    {
        yield return new WaitForSeconds(1f);
    }
    IEnumerator Controller_Off()
    {
        yield return new WaitForSeconds(5f);
        GameObject.FindWithTag("car").GetComponent<VehicleControl>().enabled = false;
        Debug.Log("contrlleroff");
    }
    IEnumerator Controller_On()
    {
        yield return new WaitForSeconds(15f);
        GameObject.FindWithTag("car").GetComponent<VehicleControl>().enabled = true;
        Debug.Log("contrlleron");
    }
    /// <summary>
    /// Delays the objective message by 4 seconds after the zone is finished.
    /// </summary>
    IEnumerator Delay_For_Message()
    {
        yield return new WaitForSeconds(4f);
        GameObject.Find("GameController").GetComponent<GameController>().SendMessage("NextObjective_Message_Display");
    }
}
