using UnityEngine;
using System.Collections;

/// <summary>
/// The GamePlay scene's controller: times the level, shows the next-objective message and ends the
/// level once, as complete or as game over when the time runs out first.
/// </summary>
public class GameController : MonoBehaviour
{
    public float TimeLimit = 300f;              // seconds the player has for the level
    public GameObject NextObjective_Message;
    private bool levelEnded;

    void Update ()
    {
        TimeLimit -= Time.deltaTime;
        if (TimeLimit <= 0)
            EndLevel("GameOver", 1);
    }

    // Sent by the last LevelObjectives once its objective is met.
    void LevelCompleted ()
    {
        EndLevel("LevelCompleted", 0);
    }

    void NextObjective_Message_Display ()
    {
        StartCoroutine(Show_Message());
    }

    // LevelEnd and timeUp are what LevelCompleteScript.Start reads.
    void EndLevel (string levelEnd, int timeUp)
    {
        if (levelEnded)
            return;
        levelEnded = true;
        PlayerPrefs.SetString("LevelEnd", levelEnd);
        PlayerPrefs.SetInt("timeUp", timeUp);
        PlayerPrefs.Save();
        StartCoroutine(Delay());
    }

    IEnumerator Delay ()
    {
        yield return new WaitForSeconds(3f);
        Application.LoadLevel("LevelEnd");
    }

    IEnumerator Show_Message ()
    {
        NextObjective_Message.SetActive(true);
        yield return new WaitForSeconds(3f);
        NextObjective_Message.SetActive(false);
    }
}
