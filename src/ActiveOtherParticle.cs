/*
 * Turns Obj on 0.3 seconds after this component starts.
 */
using UnityEngine;

public class ActiveOtherParticle : MonoBehaviour {
    public GameObject Obj;
	void Start ()
    {
        Invoke("ActiveOther", 0.3f);
	
	}
    void ActiveOther()
    {
        Obj.SetActive(true);
    }
	void Update () {
	
	}
}
