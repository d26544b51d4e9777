/*
 * Runs one timed round of the throwing game. Start reads the saved level and round from
 * PlayerPrefs, sets the target and the clock, and starts a four-step countdown that ends by
 * setting the static isGamePlay flag and a one-second Timer. While that flag is true, baskets
 * reported by Score and pickups reported by PowerUps change the score, the time and the 2X state
 * through the public methods. When the clock reaches zero, GameOver records the score and shows
 * the clear or retry panel. The panel buttons then write the next round's PlayerPrefs and reload
 * the scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other components can call in from their Start or trigger handlers; a later
    /// instance replaces the earlier one.
    /// </summary>
    public static GamePlay Instance = null;

    
    
    private GameObject cnvsClearGO;
    private GameObject cnvsRetryGO;
    private Text txtScore;
    private Text txtTime;
    private Text txtRoundAnim;
    
    /// <summary>
    /// Running total for the whole run, not just this round: it starts from the saved CurrentScore.
    /// </summary>
    private int score;
    private int time;
    /// <summary>
    /// Absolute score to reach, with the carried score already included.
    /// </summary>
    private int targetScore;
    private int coin;

    public GameObject btnPowerUps;

    public GameObject progressBar;
    public Image PowerUpProgress;

    /// <summary>
    /// Static, so it survives scene loads; WaitForSound reads it after its delay to choose the
    /// action.
    /// </summary>
    public static string btnPress;
    public Material bg;
    public Material ringmat;
    public Texture[] bgTexture;
    public Texture[] ringtext;
    int tempScore;

    /// <summary>
    /// Countdown objects that CountDown shows one after another; it indexes four of them.
    /// </summary>
    public GameObject[] Number;

    /// <summary>
    /// True during the 5-second double-score effect, where UpdateScore adds 4 instead of 2.
    /// </summary>
    bool is2X;
    

    /// <summary>
    /// Static gate read by Timer and SwipeControll. It stays false through the countdown and is set
    /// false again in GameOver, because a static keeps its value across scene reloads.
    /// </summary>
    public static bool isGamePlay;
    public ParticleSystem WinParticale;
    /// <summary>
    /// Limits the target-reached effect in Update to once per round.
    /// </summary>
    bool istargetcomplete = false;

    void Awake()
    {
        // Awake runs before any Start in the loaded scene, so this Instance and MoveRing.Instance
        // both exist by the time SelectRound uses them.
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {

      
         
        // Fallback clock used when RoundNo is outside 1 to 7, since SelectRound then leaves time
        // unchanged.
        time = 10;
        cnvsClearGO = GameObject.Find("CnvsClearGO");
        cnvsRetryGO = GameObject.Find("CnvsRetryGO");

        txtTime = GameObject.Find("txtTime").GetComponent<Text>();
        txtScore = GameObject.Find("txtScore").GetComponent<Text>();
        txtRoundAnim = GameObject.Find("txtRoundAnim").GetComponent<Text>();

        cnvsClearGO.SetActive(false);
        cnvsRetryGO.SetActive(false);
        // Random.Range with ints excludes the upper bound, so this picks background 0, 1 or 2 and
        // ring texture 0 or 1.
        bg.mainTexture = bgTexture[UnityEngine.Random.Range(0, 3)];
        ringmat.mainTexture = ringtext[UnityEngine.Random.Range(0, 2)];
        // Must come after the label lookups above, because it writes into all three labels.
        SelectRound();
       
    }

    void SelectRound()
    {
        // LevelNo 1 to 4 enables objLvl[n-1]; any other value enables none.
        switch (PlayerPrefs.GetInt("LevelNo"))
        {
            case 1:
                objLvl[0].SetActive(true);
                break;
            case 2:
                objLvl[1].SetActive(true);
                break;
            case 3:
                objLvl[2].SetActive(true);
                break;
            case 4:
                objLvl[3].SetActive(true);
                break;
        }
            
            
        // Round 1 needs 30 points in 40 seconds and leaves the ring still. Rounds 2 to 7 add 30 or
        // 20 to the carried score, shorten the clock and speed up the ring. Example: round 3 with
        // CurrentScore 42 gives target 62, 30 seconds and a ring step of 0.005 per physics update.
        switch (PlayerPrefs.GetInt("RoundNo"))
        {
            case 1:
                targetScore = 30;
                time = 40;
                break;
            case 2:
                tempScore = PlayerPrefs.GetInt("CurrentScore");
                targetScore = tempScore + 30;
                time = 40;
                MoveRing.Instance.SetMoveVAl(true,0.003f);
                break;
            case 3:
                tempScore = PlayerPrefs.GetInt("CurrentScore");
                targetScore = tempScore + 20;
                time = 30;
                MoveRing.Instance.SetMoveVAl(true, 0.005f);
                break;
            case 4:
                tempScore = PlayerPrefs.GetInt("CurrentScore");
                targetScore = tempScore + 20;
                time = 25;
                MoveRing.Instance.SetMoveVAl(true, 0.007f);
                break;
            case 5:
                tempScore = PlayerPrefs.GetInt("CurrentScore");
                targetScore = tempScore + 20;
                time = 20;
                MoveRing.Instance.SetMoveVAl(true, 0.008f);
                break;
            case 6:
                tempScore = PlayerPrefs.GetInt("CurrentScore");
                targetScore = tempScore + 20;
                time = 18;
                MoveRing.Instance.SetMoveVAl(true, 0.009f);
                break;
            case 7:
                tempScore = PlayerPrefs.GetInt("CurrentScore");
                targetScore = tempScore + 20;
                time = 16;
                MoveRing.Instance.SetMoveVAl(true, 0.011f);
                break;
        }
            
        txtTime.text = "" + time;
        txtRoundAnim.text = "Round " + PlayerPrefs.GetInt("RoundNo")+", Target "+targetScore + "";
        // Score resumes from the saved total, which is the same base the targets above are built
        // on.
        score = PlayerPrefs.GetInt("CurrentScore");
        txtScore.text = "" + score;
        StartCoroutine(CountDown());
    }
    /// <summary>
    /// Takes about 4.2 seconds: a 0.2-second pause, then Number[0] to Number[3] each grow in, and
    /// each is hidden at once when the next appears. Play opens only after the last one, and the
    /// first Timer tick comes one second later.
    /// </summary>
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(0.2f);
        Audio_Controller.Instance.PlayOneShot1("Countdown");
        iTweenForTurn.ScaleTo(Number[0], new Vector3(1, 1, 1), 0.5f);
        yield return new WaitForSeconds(1);
        iTweenForTurn.ScaleTo(Number[0], new Vector3(0, 0, 0), 0);
        iTweenForTurn.ScaleTo(Number[1], new Vector3(1, 1, 1), 1f);
        yield return new WaitForSeconds(1);
        iTweenForTurn.ScaleTo(Number[1], new Vector3(0, 0, 0), 0);
        iTweenForTurn.ScaleTo(Number[2], new Vector3(1, 1, 1), 1f);
        yield return new WaitForSeconds(1);
        iTweenForTurn.ScaleTo(Number[2], new Vector3(0, 0, 0), 0);
        iTweenForTurn.ScaleTo(Number[3], new Vector3(1, 1, 1), 1f);
        yield return new WaitForSeconds(1);
        iTweenForTurn.ScaleTo(Number[3], new Vector3(0, 0, 0), 0);
        isGamePlay = true;
        InvokeRepeating("Timer", 1, 1);
    }
    public List<GameObject> objLvl = new List<GameObject>();
    /// <summary>
    /// PowerUps picks its effect from the name of the spawned copy; BtnPowerUps uses indexes 0 to
    /// 3.
    /// </summary>
    public List<GameObject> objPowerUps = new List<GameObject>();
    public void BtnPowerUps()
    {
        // Hiding the button first limits each press to a single pair of pickups.
        btnPowerUps.SetActive(false);
        
        // Each round spawns a fixed pair, one at x -0.45 and one at 0.45 with z -0.5, using the
        // prefab's own height; a round outside 1 to 7 spawns nothing.
        switch (PlayerPrefs.GetInt("RoundNo"))
        {
            case 1:
                Instantiate(objPowerUps[0], new Vector3(-0.45f, objPowerUps[0].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[1], new Vector3(0.45f, objPowerUps[1].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
            case 2:
                Instantiate(objPowerUps[0], new Vector3(-0.45f, objPowerUps[0].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[2], new Vector3(0.45f, objPowerUps[2].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
            case 3:
                Instantiate(objPowerUps[0], new Vector3(-0.45f, objPowerUps[0].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[3], new Vector3(0.45f, objPowerUps[3].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
            case 4:
                Instantiate(objPowerUps[1], new Vector3(-0.45f, objPowerUps[1].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[3], new Vector3(0.45f, objPowerUps[3].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
            case 5:
                Instantiate(objPowerUps[2], new Vector3(-0.45f, objPowerUps[2].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[3], new Vector3(0.45f, objPowerUps[3].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
            case 6:
                Instantiate(objPowerUps[0], new Vector3(-0.45f, objPowerUps[0].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[3], new Vector3(0.45f, objPowerUps[3].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
            case 7:
                Instantiate(objPowerUps[0], new Vector3(-0.45f, objPowerUps[0].transform.localPosition.y, -0.5f), Quaternion.identity);
                Instantiate(objPowerUps[3], new Vector3(0.45f, objPowerUps[3].transform.localPosition.y, -0.5f), Quaternion.identity);
                break;
        }
            
    }

    /// <summary>
    /// The delay lets the button sound play before the scene changes.
    /// </summary>
    IEnumerator WaitForSound(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        
        switch (btnPress)
        {
            // Advances the round and saves the running score, so SelectRound in the reloaded scene
            // builds on it.
            case "next":
                PlayerPrefs.SetInt("RoundNo", (PlayerPrefs.GetInt("RoundNo") + 1));
                PlayerPrefs.SetInt("CurrentScore", score);
                Application.LoadLevel(Application.loadedLevel);
                break;
            // Starts the run over from round 1 with no score.
            case "retry":
                PlayerPrefs.SetInt("RoundNo", 1);
                PlayerPrefs.SetInt("CurrentScore", 0);
                Application.LoadLevel(Application.loadedLevel);
                break;
            case "menu":
                Application.LoadLevel("Main");
                break;

            // After the delay, a submit press takes no further action.
            case "submit":
                break;

        }
    }

    public void BtnNext()
    {
        btnPress = "next";
        StartCoroutine(WaitForSound(0.5f));


    }

    public void BtnRetry()
    {
        btnPress = "retry";
        StartCoroutine(WaitForSound(0.5f));
    }

    public void BtnMenu()
    {
        btnPress = "menu";
        StartCoroutine(WaitForSound(0.5f));
    }


    public void BtnSubmit()
    {
        btnPress = "submit";
        StartCoroutine(WaitForSound(0.5f));
    }

    /// <summary>
    /// Lasts 5 seconds; the bar tweens from 100 to 0 over the same 5 seconds so it empties as the
    /// effect ends. A second pickup during the effect starts the 5 seconds again.
    /// </summary>
    public void Start2X()
    {
        is2X = true;
        CancelInvoke("Stop2X");
        Invoke("Stop2X", 5f);
        progressBar.SetActive(true);
        iTweenForTurn.ValueTo(gameObject, iTweenForTurn.Hash("from", 100, "to", 0, "time", 5, "onUpdate", "UpdateSprite"));
    }

    void Stop2X()
    {
        is2X = false;
        progressBar.SetActive(false);
        
    }

    /// <summary>
    /// Called through iTween's onUpdate with the tweened value: 100 fills the bar, 50 fills half, 0
    /// empties it.
    /// </summary>
    void UpdateSprite(int val)
    {
        PowerUpProgress.fillAmount = val / 100f;
    }

    /// <summary>
    /// Called by Score on each basket. Example: the round 1 target of 30 takes 15 normal baskets,
    /// or 8 during 2X, since 7 × 4 is only 28.
    /// </summary>
    public void UpdateScore()
    {
        if (is2X)
        {
            score = score + 4;
            txtScore.text = "" + score;
        }
        else
        {
            score = score + 2;
            txtScore.text = "" + score;
        }
    }

    public void UpdateTime()
    {
        
        // The label is updated here at once rather than on the next tick.
        time = time + 5;
        txtTime.text = "" + time;
    }

    /// <summary>
    /// Repeats every second once CountDown ends, and skips ticks while isGamePlay is false. At 0
    /// the repeat is cancelled before GameOver, so GameOver runs only once; at exactly 5 seconds
    /// left, the warning sound plays.
    /// </summary>
    void Timer()
    {
        if (isGamePlay)
        {
            time -= 1;
            txtTime.text = "" + time;
            if (time <= 0)
            {
                CancelInvoke("Timer");
                GameOver();
            }
            else if (time == 5)
            {
                Audio_Controller.Instance.PlayOneShot2("out");
            }
        }
    }

    /// <summary>
    /// The leaderboard and the best score are updated before the clear or retry branch, so every
    /// finished round counts, including the final one that goes straight to the menu.
    /// </summary>
    void GameOver()
    {

        admobdemo.Instance.ShowFullScreen();
        Audio_Controller.Instance.PlayOneShotStop();
        ScoreHandler();
        if (score > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", score);
        }
        // Meeting the target exactly counts as clearing it. Clearing round 7 ends the run: the
        // scene changes to Main and the panels are skipped.
        if (score >= targetScore)
        {
            if (PlayerPrefs.GetInt("RoundNo") == 7)
            {
                Application.LoadLevel("Main");
                return;
            }

            cnvsClearGO.SetActive(true);
            cnvsRetryGO.SetActive(false);

            // These labels are looked up after their panel is enabled, because GameObject.Find
            // only returns active objects.
            GameObject.Find("txtRoundGO").GetComponent<Text>().text = "" + PlayerPrefs.GetInt("RoundNo");
            GameObject.Find("txtScoreGO").GetComponent<Text>().text = "" + score;
        }
        else
        {
            cnvsRetryGO.SetActive(true);
            cnvsClearGO.SetActive(false);
            
            GameObject.Find("txtRoundGO").GetComponent<Text>().text = "" + PlayerPrefs.GetInt("RoundNo");
            GameObject.Find("txtScoreGO").GetComponent<Text>().text = "" + score;
            // The retry panel also shows the best score updated above and the saved coin count.
            GameObject.Find("txtHighScoreGO").GetComponent<Text>().text = "" + PlayerPrefs.GetInt("BestScore");
            coin = PlayerPrefs.GetInt("Coins");
            GameObject.Find("txtCoinGO").GetComponent<Text>().text = "" + coin;

        }
        // Reset so the target effect can fire again in the next round, and so swiping and the
        // timer stop here.
        istargetcomplete = false;
        isGamePlay = false;
    }

    void Update()
    {
        // Fires the cheer and particles once, at the moment the score reaches the target during
        // play; the clock keeps running afterwards.
        if(isGamePlay&&targetScore<=score&&!istargetcomplete)
        {
            istargetcomplete = true;
            WinParticale.Play();
            Audio_Controller.Instance.PlayOneShot1("cheer");
        }
        
    }

    /// <summary>
    /// Inserts the score into a descending list kept in keys Leaderboard0 upward. At the first slot
    /// holding a smaller score, that slot and those after it through slot 9 move down one, into
    /// keys up to Leaderboard10. Missing keys read 0, so a score of 0 never enters, and a tied
    /// score goes below the existing entry. Example: 50, 40, 30 with a score of 45 gives i = 1 and
    /// the list 50, 45, 40, 30.
    /// </summary>
    public void ScoreHandler()
    {
        for (int i = 0; i < 10; i++)
        {
            if (score > PlayerPrefs.GetInt("Leaderboard" + i))
            {
                for (int j = 10; j > i; j--)
                {
                    PlayerPrefs.SetInt("Leaderboard" + j, PlayerPrefs.GetInt("Leaderboard" + (j - 1)));
                }
                PlayerPrefs.SetInt("Leaderboard" + i, score);
                break;
            }
        }
    }
}
