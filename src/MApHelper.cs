/*
 * While a collider with the set tag stays inside this trigger, the second camera in Cams_ is
 * active instead of the first. When it leaves, they switch back. Cams_ needs at least two entries.
 */
using UnityEngine;

public class MApHelper : MonoBehaviour
{
    public string Tag_;
    public GameObject[] Cams_;

    void OnTriggerStay(Collider cols)
    {
        if (cols.gameObject.tag.Equals(Tag_))
        {
            Cams_[0].SetActive(false);
            Cams_[1].SetActive(true);

            Debug.Log("On");
        }
    }
    void OnTriggerExit(Collider cols)
    {
        if (cols.gameObject.tag.Equals(Tag_))
        {
            Cams_[0].SetActive(true);
            Cams_[1].SetActive(false);
        }
    }
}
