/*
 * Test screen that swaps between two panels and loads the GamePlay scene, which must be in the
 * build's scene list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsTest : MonoBehaviour
{

    public GameObject MainMenuPannel;
    public GameObject selectionPannel;

    void Start()
    {
    }

    public void BtnMainMenu()
    {
        // One panel is shown and the other hidden.
        MainMenuPannel.SetActive(true);
        selectionPannel.SetActive(false);
    }

    public void BtnSelection()
    {
        MainMenuPannel.SetActive(false);
        selectionPannel.SetActive(true);
    }

    public void BtnGamePlay()
    {
        SceneManager.LoadScene("GamePlay");
    }




    void Update()
    {

    }
}
