/*
 * Drives the level-select menu. The level-button pages in Levels are paged with Show and Hide
 * animator states, and LevelIndex tracks the current page. At start, PlayerPrefs decide which
 * level buttons lose their greyed material and how many star icons they show. Picking an unlocked
 * level shows the loading screen, and a coroutine lowers the GameMusic volume step by step before
 * loading a scene.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    //Inspector
    public List<GameObject> Levels;
    public GameObject PlayButton;
    public GameObject PrevButton;
    public GameObject NextButton;
    public GameObject LoadingScreen;
    public SoundManager m_SoundManger;
    public float FadeOutDelta = 0.001f;

    private int LevelIndex;
    private GameObject GameMusic;

    void Awake () {
        GameObject.Find("GooglePlay_Button").SetActive(false);
        GameObject.Find("GC_Button").SetActive(false);

        GameMusic = GameObject.Find("GameMusic");

        UpdateStarts();
    }

    void Update () {
        if(Input.GetKeyDown(KeyCode.Escape)){
            Application.Quit();
        }
    }

    public void OnButtonClick(string name){
        // Clicks are dropped while a delayed show is pending, so a page's 0.35 s hide animation
        // finishes before anything new appears and LevelIndex cannot move twice in that window.
        if(IsInvoking("ShowPlayButton") || IsInvoking("ShowNextLevels") ){
            return;
        }

        m_SoundManger.ButtonClick();

        switch (name) {
            case "Play_Button":
                LevelIndex = 0;
                Levels[LevelIndex].GetComponent<Animator>().Play("Show");
                break;

            case "Prev_Button":
                // On the first page, Prev leaves the level pages: the page hides, both arrows go
                // away and the play button returns after the hide delay.
                if(LevelIndex == 0){
                    Levels[LevelIndex].GetComponent<Animator>().Play("Hide");

                    PrevButton.SetActive(false);
                    NextButton.SetActive(false);

                    Invoke("ShowPlayButton", 0.35f);
                }else{
                    Levels[LevelIndex].GetComponent<Animator>().Play("Hide");

                    LevelIndex--;
                    Invoke("ShowNextLevels", 0.35f);

                    if(LevelIndex == Levels.Count - 1){
                        NextButton.SetActive(false);
                    }

                    if(LevelIndex < Levels.Count - 1){
                        NextButton.SetActive(true);
                    }
                }
                break;

            case "Next_Button":
                Levels[LevelIndex].GetComponent<Animator>().Play("Hide");
                LevelIndex++;

                Invoke("ShowNextLevels", 0.35f);

                // Reaching the last page hides Next, so this button cannot push LevelIndex past
                // Levels.Count - 1.
                if(LevelIndex == Levels.Count - 1){
                    NextButton.SetActive(false);
                }

                break;
        }
    }

    public void ShowNextLevels(){
        Levels[LevelIndex].GetComponent<Animator>().Play("Show");
    }

    public void ShowPlayButton(){
        PlayButton.SetActive(true);
    }

    public void LoadLevel(int index){
        // A locked level button keeps the Desaturate_M material until UnlockLevel clears it, so
        // clicks on it do nothing. The button is found by a GameObject named after the level
        // number.
        if(GameObject.Find(index.ToString()).GetComponent<Image>().material.name == "Desaturate_M"){
            return;
        }

        m_SoundManger.PlayLevelSelectSound();

        LoadingScreen.SetActive(true);
        StartCoroutine("FadeOutGameMusic", index);
    }

    /// <summary>
    /// Each pass lowers the volume by FadeOutDelta, waits about a frame and starts a new copy of
    /// itself. With the default 0.001 and a starting volume of 1, about 800 passes run before the
    /// 0.2 floor, where the volume is zeroed and the scene load starts.
    /// </summary>
    IEnumerator FadeOutGameMusic(int indx){
        if(GameMusic.GetComponent<AudioSource>().volume <= 0.2f){
            GameMusic.GetComponent<AudioSource>().volume = 0;
            
            StopCoroutine("FadeOutGameMusic");

            InvokedLoadLevel(indx);
           
            yield return null;
        }

        GameMusic.GetComponent<AudioSource>().volume -= FadeOutDelta;
        yield return new WaitForSeconds(Time.deltaTime);
        StartCoroutine("FadeOutGameMusic", indx);
    }

    void InvokedLoadLevel(int index){
        // An unset ShouldPlayTutorial reads as 0, so the tutorial loads until that key is 1; after
        // that, index 5 loads "Level_5".
        if(PlayerPrefs.GetInt("ShouldPlayTutorial") != 1){
            Application.LoadLevel("Level_Tutorial");
        }else{
            Application.LoadLevel("Level_" + index);
        }
    }

    void UpdateStarts(){
        // Buttons from all pages are flattened in page order, so the first UnlockedLevelCount of
        // them are unlocked.
        List<Transform> allLevels = new List<Transform>();
        
        foreach (var item in Levels) {
            foreach (Transform t in item.transform) {
                allLevels.Add(t);
            }
        }

        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevelCount"); i++) {
            UnlockLevel(allLevels[i]); 
        }

        for (int i = 1; i <= 24; i++) {
            if(PlayerPrefs.GetInt("Level_" + i + "_Stars") > 0){
                GameObject currentLevel = GameObject.Find(i.ToString());

                // For Level_3_Stars = 2, the first two children of the first child of the object
                // named "3" are turned on.
                for (int o = 0; o < PlayerPrefs.GetInt("Level_" + i + "_Stars"); o++) {
                    currentLevel.transform.GetChild(0).GetChild(o).gameObject.SetActive(true);
                }
            }
        }
    }

    void UnlockLevel(Transform trans){
        if(trans.GetComponent<Image>() != null){
            trans.GetComponent<Image>().material = null;
        }
            
        foreach (Transform r in trans.transform) {
            if(r.GetComponent<Image>() != null){
                r.GetComponent<Image>().material = null;
            }
        }
    }

    public void RateUs_Clicked(){
        m_SoundManger.ButtonClick();
        Application.ExternalEval("window.open('https://social.example/ourgame','Peace Park')");
    }

    public void OpenLeaderboard_Clicked(){
        m_SoundManger.ButtonClick();
    }
}
