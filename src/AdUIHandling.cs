/*
 * Persists across scenes and offers four full-width debug buttons. Each button sets
 * AdConstants.currentState, then calls ChangeState on the AdManager found on the object tagged UI.
 */
using UnityEngine;

public class AdUIHandling : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The state is written before ChangeState because that call takes no argument. The tagged
    /// object is looked up on each click, so a scene needs an active UI-tagged object with an
    /// AdManager. The buttons are 70 pixels high, at y 0, 80, 160 and 250.
    /// </summary>
    void OnGUIs()
    {
        if (GUI.Button(new Rect(0, 0, Screen.width, 70), "OnMainMenu"))
        {
            AdConstants.currentState = AdConstants.States.OnMainMenu;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
            Debug.Log("onMainMenu");
        }

        if (GUI.Button(new Rect(0, 80, Screen.width, 70), "OnPlaying"))
        {
            AdConstants.currentState = AdConstants.States.OnPlaying;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
            Debug.Log("OnPlaying");
        }

        if (GUI.Button(new Rect(0, 160, Screen.width, 70), "OnPause"))
        {
            AdConstants.currentState = AdConstants.States.OnPause;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
            Debug.Log("OnPause");
        }

        if (GUI.Button(new Rect(0, 250, Screen.width, 70), "OnGameOber"))
        {
            AdConstants.currentState = AdConstants.States.OnGameOver;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdManager>().ChangeState();
            Debug.Log("OnPause");
        }
    }
}
