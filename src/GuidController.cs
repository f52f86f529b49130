/*
 * Plays a guide panel sentence by sentence. ShowText hides the main controls and types
 * sentenceList[turn]; the skip button sets a flag that makes the typing coroutine print the whole
 * sentence at once. ContinueButton moves to the next sentence. After the last one it restores the
 * controls, makes the player non-kinematic, clears GlobalConstant.isguide and resets turn to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidController : MonoBehaviour {

    public string[] sentenceList;
    public Text sentence;
    public int turn;
    public GameObject guidPannel;
    public GameObject mainControl;
    public GameObject player;
    public GameObject btnContinue;
    public GameObject btnSkip;
   
    
    private bool isSkip = false;
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        
	}
   public void ShowText()
    {
        
        guidPannel.SetActive(true);
        mainControl.SetActive(false);
        StartCoroutine(PlayText(sentenceList[turn]));
    }
    public void ContinueButton()
    {
        btnContinue.SetActive(false);
        turn = turn + 1;
        print(turn);
        // True while turn is still a valid index. With three sentences, turns 1 and 2 are typed
        // and turn 3 closes the guide.
        if (turn <= sentenceList.Length-1)
        {
            StopCoroutine("PlayText");
            sentence.text = string.Empty;
            StartCoroutine(PlayText(sentenceList[turn]));
            btnSkip.SetActive(true);
        }
        else
        {
            mainControl.SetActive(true);
            guidPannel.SetActive(false);
            player.GetComponent<Rigidbody>().isKinematic = false;
            GlobalConstant.isguide = false;
            turn = 0;
        }
    }
    public void skipBtn()
    {
        
        isSkip = true;
       
    }

    public void ExitButton()
    {
        guidPannel.SetActive(false);
        mainControl.SetActive(true);
    }
    IEnumerator PlayText(string story)
    {
        sentence.text = string.Empty;
        foreach (char c in story)
        {
                // The coroutine reads the skip flag and resets it, so one press skips only the
                // sentence being typed.
                if (!isSkip)
                {
                    sentence.text += c;
                    yield return new WaitForSeconds(0.01f);
                }
                else
                {
                    isSkip = false;
                    sentence.text = sentenceList[turn];
                    btnSkip.SetActive(false);
                    btnContinue.SetActive(true);
                    break;
                }
            
        }
        btnSkip.SetActive(false);
        btnContinue.SetActive(true);
    }
}
