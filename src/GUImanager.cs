/*
 * Runs the main menu. Start looks up buttons, lock overlays, titles and canvases by name, hides
 * the secondary canvases, and fills in the coin count, unlocked levels and leaderboard from
 * PlayerPrefs. Button handlers switch canvases, buy level unlocks with saved coins, or store
 * LevelNo, RoundNo and CurrentScore before loading the GamePlay scene. The sound buttons write the
 * "Music" key that Audio_Controller reads and ask it to restart or stop the background clip. All
 * progress lives in PlayerPrefs, so purchases persist between sessions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUImanager : MonoBehaviour {
    /// <summary>
    /// Assigned in Start rather than Awake, so it is not yet set while other objects run Awake.
    /// </summary>
    public static GUImanager Instance;

    /// <summary>
    /// Indexes 0, 1 and 2 of these three lists belong to levels 2, 3 and 4, in the order Start adds
    /// them.
    /// </summary>
    List<GameObject> objBtn = new List<GameObject>();
    List<GameObject> objLock = new List<GameObject>();
    List<GameObject> objTitle = new List<GameObject>();

    GameObject btnPlay, btnPlayP;
    GameObject btnSoundOn, btnSoundOff;
    GameObject cnvsMain, cnvsScroll, cnvsScore, cnvshelp;

    Text txtCoin;
    public List<Text> txtLeaderBoard = new List<Text>();

    public List<int> test = new List<int>(2);


    // Use this for initialization
    void Start () {
        Instance = this;

        // i runs from 2 to 4, so btnPlay_2 lands at index 0. A name that is not found adds null,
        // and the matching unlock step then throws.
        for (int i = 2; i < 5; i++) {
            objBtn.Add(GameObject.Find("btnPlay_" + i));
            objLock.Add(GameObject.Find("Lock_" + i));
            objTitle.Add(GameObject.Find("Title_" + i));
        }

        btnSoundOn = GameObject.Find("btnSoundOn");
        btnSoundOff = GameObject.Find("btnSoundOff");
        btnPlay = GameObject.Find("btnPlay");
        btnPlayP = GameObject.Find("btnPlayP");

        // GameObject.Find returns only active objects, so the canvases are looked up before
        // Diactivate hides them; reversing these steps would store nulls.
        cnvsMain = GameObject.Find("CnvsMain");
        cnvsScroll = GameObject.Find("CnvsScroll");
        cnvsScore = GameObject.Find("CnvsScore");
        cnvshelp = GameObject.Find("CnvsHelp");

        txtCoin = GameObject.Find("txtCoin").GetComponent<Text>();
        txtCoin.text = "" + PlayerPrefs.GetInt("Coins");
        Diactivate();
        LockScreenHandler();
        ScoreHandler();


        // Calls DisplayAds once, five seconds after the menu starts.
        Invoke("DisplayAds", 5f);
    }

    void DisplayAds() {
    }

	void Diactivate() {
        cnvsScroll.SetActive(false);
        cnvsScore.SetActive(false);
        cnvshelp.SetActive(false);
    }

    /// <summary>
    /// Reapplies unlocks saved by BtnLock_2 to BtnLock_4. For each level whose key is 1, it shows
    /// the button and title images and hides the lock overlay.
    /// </summary>
    void LockScreenHandler() {
        if (PlayerPrefs.GetInt("Lock2") == 1) {
            objBtn[0].GetComponent<Image>().enabled = true;
            objTitle[0].GetComponent<Image>().enabled = true;
            objLock[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock3") == 1) {
            objBtn[1].GetComponent<Image>().enabled = true;
            objTitle[1].GetComponent<Image>().enabled = true;
            objLock[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lock4") == 1) {
            objBtn[2].GetComponent<Image>().enabled = true;
            objTitle[2].GetComponent<Image>().enabled = true;
            objLock[2].SetActive(false);
        }
    }

    #region Button Handler
    public void BtnPlay() {
        btnPlay.SetActive(false);
        StartCoroutine(PlayWait());
    }

    public void BtnMore() {

    }

    public void BtnScore() {
        cnvsScore.SetActive(true);
    }

    public void BtnHelp() {
        cnvshelp.SetActive(true);
    }


    /// <summary>
    /// Costs 100 coins; with fewer coins it returns and changes nothing. The unlock key is saved
    /// before the coins are deducted, and the label is read back from the stored balance.
    /// </summary>
    public void BtnLock_2()
    {
        if (PlayerPrefs.GetInt("Coins") < 100)
            return;
        PlayerPrefs.SetInt("Lock2", 1);
        objBtn[0].GetComponent<Image>().enabled = true;
        objTitle[0].GetComponent<Image>().enabled = true;
        objLock[0].SetActive(false);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);
        txtCoin.text = "" + PlayerPrefs.GetInt("Coins");
    }

    /// <summary>
    /// Same purchase flow for level 3 at 500 coins; for example, a balance of 600 leaves 100.
    /// </summary>
    public void BtnLock_3()
    {
        if (PlayerPrefs.GetInt("Coins") < 500)
            return;
        PlayerPrefs.SetInt("Lock3", 1);
        objBtn[1].GetComponent<Image>().enabled = true;
        objTitle[1].GetComponent<Image>().enabled = true;
        objLock[1].SetActive(false);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 500);
        txtCoin.text = "" + PlayerPrefs.GetInt("Coins");
    }

    /// <summary>
    /// Level 4 costs 1500 coins; with exactly 1500 the check passes and the balance drops to 0.
    /// </summary>
    public void BtnLock_4()
    {
        if (PlayerPrefs.GetInt("Coins") < 1500)
            return;
        PlayerPrefs.SetInt("Lock4", 1);
        objBtn[2].GetComponent<Image>().enabled = true;
        objTitle[2].GetComponent<Image>().enabled = true;
        objLock[2].SetActive(false);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 1500);
        txtCoin.text = "" + PlayerPrefs.GetInt("Coins");
    }

    /// <summary>
    /// Starts level 1 with a 0.5 s punch rotation. PlayButtonAnimation then waits for it, slides
    /// the button 150 units left over 2 s, and PlayGame loads the scene 1 s later, about 1.5 s
    /// after the click.
    /// </summary>
    public void BtnPlay_1(GameObject obj) {
        iTweenForTurn.PunchRotation(obj, new Vector3(0f, 360f, 0f), 0.5f);
        StartCoroutine(PlayButtonAnimation(obj));
    }

    IEnumerator PlayButtonAnimation(GameObject obj) {
        yield return new WaitForSeconds(.5f);
        iTweenForTurn.MoveTo(obj, new Vector3(obj.transform.position.x - 150f, obj.transform.position.y, obj.transform.position.z), 2f);
        StartCoroutine(PlayGame(1f));
    }

    /// <summary>
    /// Stores round 1 and a zero score with the level number before loading GamePlay; BtnPlay_3 and
    /// BtnPlay_4 differ only in that number.
    /// </summary>
    public void BtnPlay_2() {
        PlayerPrefs.SetInt("LevelNo", 2);
        PlayerPrefs.SetInt("RoundNo", 1);
        PlayerPrefs.SetInt("CurrentScore", 0);
        Application.LoadLevel("GamePlay");
    }

    public void BtnPlay_3() {
        PlayerPrefs.SetInt("LevelNo", 3);
        PlayerPrefs.SetInt("RoundNo", 1);
        PlayerPrefs.SetInt("CurrentScore", 0);
        Application.LoadLevel("GamePlay");
    }

    public void BtnPlay_4() {
        PlayerPrefs.SetInt("LevelNo", 4);
        PlayerPrefs.SetInt("RoundNo", 1);
        PlayerPrefs.SetInt("CurrentScore", 0);
        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Writes the "Music" key that Audio_Controller gates playback on, swaps which toggle is visible
    /// and starts or stops the music at once.
    /// </summary>
    public void BtnSoundON() {
        PlayerPrefs.SetInt("Music", 1);
        btnSoundOff.SetActive(true);
        btnSoundOn.SetActive(false);
        Audio_Controller.Instance.BGmusic("bg");
    }

    /// <summary>
    /// Mirror of BtnSoundON: storing 0 makes the BGmusic call stop the music, and the button that
    /// turns it back on is shown.
    /// </summary>
    public void BtnSoundOFF() {
        PlayerPrefs.SetInt("Music", 0);
        btnSoundOff.SetActive(false);
        btnSoundOn.SetActive(true);
        Audio_Controller.Instance.BGmusic("bg");
    }

    /// <summary>
    /// Runs from BtnPlay: after 0.1 s it shows the level-select scroll canvas and hides the main
    /// one.
    /// </summary>
    IEnumerator PlayWait() {
        yield return new WaitForSeconds(0.1f);
        cnvsScroll.SetActive(true);
        cnvsMain.SetActive(false);
    }

    /// <summary>
    /// Text entry i shows the key "Leaderboard" + i, so entry 0 reads Leaderboard0; an unset key
    /// shows 0.
    /// </summary>
    void ScoreHandler() {
        for (int i = 0; i < txtLeaderBoard.Count; i++) {
            txtLeaderBoard[i].text = "" + PlayerPrefs.GetInt("Leaderboard" + i);
        }
    }

    public void BtnBackLeader() {
        cnvsScore.SetActive(false);
    }

    public void BtnBackHelp() {
        cnvshelp.SetActive(false);
    }

    /// <summary>
    /// Always starts level 1 at round 1 with a zero score, after WaitTime seconds.
    /// </summary>
    IEnumerator PlayGame(float WaitTime) {
        yield return new WaitForSeconds(WaitTime);
        PlayerPrefs.SetInt("LevelNo", 1);
        PlayerPrefs.SetInt("RoundNo", 1);
        PlayerPrefs.SetInt("CurrentScore", 0);
        Application.LoadLevel("GamePlay");
    }

    public void morebtn() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fennebex.basketballSlamDunk&hl=en");
    }

    #endregion
}
