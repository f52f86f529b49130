/*
 * Reveals the Text's starting content one character every 0.2 seconds after clearing it, then
 * reloads the current scene two seconds after the last character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOvertTextType : MonoBehaviour {

  public Text txt;
 
  public string story;
 
  void Awake()
  {
    
    story = txt.text;
 
    
    txt.text = string.Empty;
 
   
    StartCoroutine("PlayText");
  }

  IEnumerator PlayText()
  {
    foreach (char c in story)
    {
      
      txt.text += c;
 
     
      yield return new WaitForSeconds(0.2f);

    }
    Invoke("LoadLevel", 2);
  }
  void LoadLevel()
  {
    Application.LoadLevel(Application.loadedLevel);
  }
}
