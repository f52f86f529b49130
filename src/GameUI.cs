/*
 * Holds the gameplay screen's text labels and panels; the static Instance field points to
 * whichever GameUI ran Awake most recently.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay screen's labels and panels.
/// </summary>
public class GameUI : MonoBehaviour
{
    public static GameUI Instance;
    public Panels panels = new Panels();
    public Text targetKill;

    void Awake()
    {
        Instance = this;
    }

    [System.Serializable]
    public class Panels
    {
        public Text money;
        public GameObject AmmoOutPannel;
    }
}
