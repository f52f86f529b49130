/*
 * Stages a scene: 2 s after start, an Invoke starts ActivateObj, which turns on the effects 1 s
 * later and the watermelon objects 0.5 s after that, 3.5 s in all. Update plays the clap once on
 * game success and handles the loss case below.
 */
using UnityEngine;
using System.Collections;

public class activateOBjects : MonoBehaviour
{
    public GameObject[] WatermelonObjects;
    public GameObject[] effect;
    public Animator man;
    public GameObject Missionfail;
    bool isclapping=false;
    bool isdetached=false;
    public bool isAlive=true;
    void Start ()
    {
        Invoke("ActivateStart", 2f);
	}

    void ActivateStart()
    {
        StartCoroutine("ActivateObj");
    }
    IEnumerator ActivateObj()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i <effect.Length; i++)
        {
            effect[i].SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < WatermelonObjects.Length; i++)
        {
            WatermelonObjects[i].SetActive(true);
        }

    }
  void Update ()
    {
        // isclapping keeps the animator bool from being set again on every frame after success.
        if(GlobalConstant.isGameSuccess && isclapping==false)
        {
            man.SetBool("clap", true);
            isclapping = true;
        }
        // isAlive is cleared from outside. Detached objects get a Rigidbody so they fall under
        // physics, and the fail popup follows 4 s later; isdetached makes this happen only once.
        if(!isAlive && isdetached==false)
        {
            isdetached = true;
            for (int i = 0; i < WatermelonObjects.Length; i++)
            {
                // Unity's bool check skips destroyed or unassigned elements.
                if(WatermelonObjects[i])
                {
                    WatermelonObjects[i].AddComponent<Rigidbody>();
                    // Unparenting stops them from following their parent's movement once physics
                    // takes over.
                    WatermelonObjects[i].transform.SetParent(null);
                   
                }
            }
            Invoke("FailPopUp", 4);
        }

	}
    void FailPopUp()
    {
        Missionfail.SetActive(true);
    }
}
