/*
 * Draws the in-game readout and the game-over menu on every OnGUI pass, reading and changing state
 * on the GameManager attached to the same object. While isGame is set, gameUI copies the timer or
 * the distance into the 3D text meshes and saves bestMeters under the PlayerPrefs key "best".
 * While isOver is set, overUI stacks buttons that restart the run, flip the button layout, load
 * the menu scene or call the ad helper. Start must run first, because the manager, obstacle
 * manager and screen frame it fills are used by every later method.
 */
using UnityEngine;
using System.Collections;

public class UImanager : MonoBehaviour
{
    public GUIStyle timerStyle;
    public GUIStyle buttonStyle;
    public GUIStyle moreStyle;
    public GUIStyle rateStyle;

    /// <summary>
    /// Taken from this same object in Start; every drawing method reads and writes game state
    /// through it.
    /// </summary>
    private GameManager manager;
    /// <summary>
    /// Screen size captured once in Start; all button sizes and positions scale from it.
    /// </summary>
    private Rect frame;
    private ObsManager obs;
    public Transform buttons;

    public TextMesh Text3D_timeAndScore;
    public TextMesh Text3D_timeAndScoreBack;
    public TextMesh Text3D_CurrentScore;
    public TextMesh Text3D_BestTimeAndScore;
    public float returnSpeed;
    /// <summary>
    /// True until a game has run; it chooses whether the over screen shows Start or the full set of
    /// buttons.
    /// </summary>
    public bool isStart;

    void Start()
    {
        isStart = true;
        frame = new Rect(0, 0, Screen.width, Screen.height);
        manager = GetComponent<GameManager>();
        obs = GameObject.FindWithTag("ObsManager").GetComponent<ObsManager>();
        // Shows the stored best before any run has updated the text.
        Text3D_BestTimeAndScore.text = "Best: " + manager.bestMeters.ToString("0") + "m";
        
    }

    /// <summary>
    /// For a 1000-pixel-wide frame, pos is 400 by 100 at (20, 200), so the timer font becomes 400 /
    /// 7, truncated to 57.
    /// </summary>
    void gameUI()
    {
        Rect pos = new Rect(0, 0, 0, 0);
        pos.width = frame.width / 2.5f;
        pos.height = pos.width / 4f;
        pos.x = pos.width / 20f;
        pos.y = pos.height * 2f;
        // In timed mode the main text shows the countdown and a separate mesh shows the meters;
        // otherwise the main text shows the meters.
        if (manager.isTime)
        {
            timerStyle.fontSize = (int)(pos.width / 7f);
            Text3D_timeAndScore.text = manager.gameTimer.ToString("0.0");
            Text3D_timeAndScoreBack.text = manager.gameTimer.ToString("0.0");
            Text3D_BestTimeAndScore.text = "Best: " + manager.bestMeters.ToString("0") + "m";
            Text3D_CurrentScore.text = manager.meters.ToString("0") + "m";
            // This runs on every GUI event while a game is live, so the saved best follows
            // bestMeters as it rises.
            PlayerPrefs.SetFloat("best", manager.bestMeters);
        }
        else
        {
            pos.y = pos.height * 3;
            Text3D_timeAndScore.text =  manager.meters.ToString("0") + "m";
            Text3D_timeAndScoreBack.text = manager.meters.ToString("0") + "m";
            Text3D_BestTimeAndScore.text = "Best: " + manager.bestMeters.ToString("0") + "m";
            PlayerPrefs.SetFloat("best", manager.bestMeters);
        }
    }

    /// <summary>
    /// Builds the last-run and best strings; the font grows from width / 6 to width / 5 (66 to 80
    /// at width 400) when bestMeters beats the saved best.
    /// </summary>
    void showScoreUI()
    {
        Rect pos = new Rect(0, 0, 0, 0);
        pos.width = frame.width / 2.5f;
        pos.height = pos.width / 4f;
        pos.x = frame.width / 2 - pos.width;
        pos.y = pos.height * 3.5f;
        timerStyle.fontSize = (int)(pos.width / 6f);
        string cur = manager.lastMeters.ToString("0") + "m";
        string best = "Your Best: " + PlayerPrefs.GetFloat("best").ToString("0") + "m";
        if (manager.bestMeters > PlayerPrefs.GetFloat("best"))
        {
            best = manager.bestMeters.ToString("0") + "m";
            timerStyle.fontSize = (int)(pos.width / 5f);
        }

    }

    /// <summary>
    /// Buttons are centred: on a 1000 by 1600 frame, pos is 400 by 100 at (300, 450), and each
    /// later button sits 120 lower, leaving a 20-pixel gap.
    /// </summary>
    void overUI()
    {
        Rect pos = new Rect(0, 0, 0, 0);
        pos.width = frame.width / 2.5f;
        pos.height = pos.width / 4f;
        pos.x = frame.width / 2 - pos.width / 2;
        pos.y = frame.height / 2 - pos.height * 3.5f;
        buttonStyle.fontSize = (int)(pos.width / 5f);
        // Play resets the timer to 3 and life to 10, moves the player to its fixed start, restarts
        // the obstacles, and switches from over to game before hiding the over panel.
        if (GUI.Button(pos, "Play", buttonStyle))
        {
            manager.gameTimer = 3.0f;
            manager.life = 10;
            manager.player.transform.position = new Vector3(-4.39f, -1.9f, 0);
            obs.Restart();
            manager.isGame = true;
            manager.isOver = false;
            if (manager.bestMeters > PlayerPrefs.GetFloat("best"))
            {
                PlayerPrefs.SetFloat("best", manager.bestMeters);
            }
            manager.rectOver.SetActive(false);
            
        }
        if (manager.isTime)
        {
            // The first over screen shows Start below Play; OnGUI clears isStart once a game runs.
            if (isStart)
            {
                pos.y += pos.height * 1.2f;
                if (GUI.Button(pos, "Start", buttonStyle))
                {
                    manager.adsCaller.ShowChartBoostOnExit();
                    isStart = false;
                }
		
		
            }
            else
            {
                pos.y += pos.height * 1.2f;
                if (GUI.Button(pos, "Flip", buttonStyle))
                {
                    // Negating x mirrors the button group, so a second press restores it; y and z
                    // are forced to 1.
                    buttons.localScale = new Vector3(buttons.localScale.x * -1, 1, 1);
                }
                pos.y += pos.height * 1.2f;
                if (GUI.Button(pos, "Menu", buttonStyle))
                {
                    manager.canStop = false;
                    StartCoroutine(LoadMenu());
                }
                pos.y += pos.height * 1.2f;
                if (GUI.Button(pos, "Exit", buttonStyle))
                {
                    // Time must run again for the quit that the exit ad waits on.
                    manager.canStop = false;
                    manager.adsCaller.ShowChartBoostOnExit();
                }
                pos.y += pos.height * 1.2f;
                if (GUI.Button(pos, "", moreStyle))
                {
               
                     manager.adsCaller.MoreGame();
                }
                pos.y += pos.height * 1.2f;
                if (GUI.Button(pos, "", rateStyle))
                {
               
                      manager.adsCaller.RateGame();
                }
            }
            
        }
        else
        {
            // Without timed mode there is no Start or Flip button, and Menu leaves canStop
            // unchanged.
            pos.y += pos.height * 1.2f;
            if (GUI.Button(pos, "Menu", buttonStyle))
            {
                StartCoroutine(LoadMenu());
            }
            pos.y += pos.height * 1.2f;
            if (GUI.Button(pos, "Exit", buttonStyle))
            {
                manager.adsCaller.ShowChartBoostOnExit();
            }
            pos.y += pos.height * 1.2f;
            if (GUI.Button(pos, "", moreStyle))
            {
                manager.adsCaller.MoreGame();
            }
            pos.y += pos.height * 1.2f;
            if (GUI.Button(pos, "", rateStyle))
            {
                manager.adsCaller.RateGame();
            }
           
        }
        // Runs after the buttons on every over-screen GUI event.
        showScoreUI();
    }

    public IEnumerator LoadMenu()
    {
        // gameUI stores the best only while a game runs, so a record set on the last life is stored here.
        PlayerPrefs.SetFloat("best", manager.bestMeters);
        // The camera is found by name here, while Camera.main below is found by tag.
        GameObject mainCamera = GameObject.Find("Main Camera");
        mainCamera.GetComponent<Animator>().SetTrigger("Play");
        mainCamera.GetComponent<Camera>().enabled = true;
        yield return new WaitForSeconds(1f);
        mainCamera.GetComponent<Animator>().SetBool("IsMenu", true);
        Camera.main.GetComponent<Animator>().SetTrigger("Rise");
        // The level loads only after the one-second camera animation has played.
        Application.LoadLevel("TheMenu");
        yield return new WaitForSeconds(1.3f);
    }

    /// <summary>
    /// Unity can call this several times per frame, once per GUI event, so the button checks and
    /// saves repeat within a frame.
    /// </summary>
    void OnGUI()
    {
        if (manager.isGame)
        {
            // Once a game is live, later over screens show the full button set instead of Start.
            if (isStart) { isStart = false; }
            gameUI();
            
        }
        if(manager.isOver)
            overUI();

    }
}
