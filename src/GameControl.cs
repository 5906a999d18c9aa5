/*
 * Keeps score and end-of-round panels for one round. While MenuControl.gameOver is false it counts
 * elapsed seconds as meters, and it spawns a flag ten meters before the stored best. Player calls
 * GameOver on the first hit, which advances a saved play counter and, three seconds later, opens
 * either the game-over panel or the new-best panel. Active panels glide toward the canvas each
 * frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static GameControl instance;
    public Text scoreText,goScoreTX, goNewScoreTX;
    float score = 0;
    int currentScore = 0;
    public static int maxScore;
    public GameObject[] scenes;
    public GameObject goPanel,newScorePanel;
    public Canvas cvs;
    public GameObject scoreTX;
    public GameObject flagPreFab;
    bool flag;
    public int playCount;

    /// <summary>
    /// Keeps the first instance in the static field and destroys any later copy, so Player and
    /// MenuControl reach one controller.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        playCount = PlayerPrefs.GetInt("playcount_485692");
        maxScore = PlayerPrefs.GetInt("maxScore_458624");
        // The int overload of Random.Range excludes 4, so one of the first four scene objects is
        // activated and scenes needs at least four entries.
        scenes[Random.Range(0, 4)].SetActive(true);
    }

   
    void Update()
    {
        // Fires once per round when the running score is exactly ten below the best. For example,
        // a best of 40 spawns the flag at score 30, and the flag is removed after 15 seconds.
        if (maxScore - currentScore == 10 && !flag)
        {
            Vector2 flagLoc = new Vector2(16f, -3.5f);
            GameObject flagObject = Instantiate(flagPreFab, flagLoc, transform.rotation);
            Destroy(flagObject,15f);
            flag = true;
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.SetInt("maxScore_458624", 0);
            print(playCount);
        }

        if (MenuControl.playAgain)
        {
            Vector3 targetScale = new Vector3(0f, 0f, 1);
            Vector3 currentScale = goPanel.transform.localScale;
            float speed = 20f;
            goPanel.transform.localScale = Vector3.Lerp(currentScale, targetScale, speed * Time.deltaTime);
        }
        if (goPanel.activeSelf)
        {
            Vector2 currentPos = goPanel.transform.position;
            Vector2 targetPos = new Vector2(cvs.transform.position.x, cvs.transform.position.y);
            float speed = 20;
            goPanel.transform.position = Vector2.Lerp(currentPos, targetPos, speed * Time.deltaTime);
        }
        if (newScorePanel.activeSelf)
        {
            Vector2 currentPos = newScorePanel.transform.position;
            Vector2 targetPos = new Vector2(cvs.transform.position.x, cvs.transform.position.y);
            float speed = 20;
            newScorePanel.transform.position = Vector2.Lerp(currentPos, targetPos, speed * Time.deltaTime);
        }
        if (!MenuControl.gameOver)
        {
            score += Time.deltaTime;
            currentScore = (int)score;
            scoreText.text = currentScore + " meters";
        }
       
        // Writes the new best every frame after the round ends, but maxScore keeps its loaded
        // value, so goPanelActive still compares against the old best.
        if (MenuControl.gameOver && currentScore > maxScore)
        {
            PlayerPrefs.SetInt("maxScore_458624", currentScore);
        }
    }
    public void GameOver()
    {
        playCount++;
        // The counter runs 1, 2, 3 and then wraps to 1. MenuControl shows the interstitial only
        // when it equals 3.
        if (playCount == 4)
        {
            playCount = 1;
        }
        PlayerPrefs.SetInt("playcount_485692", playCount);
        Invoke("goPanelActive", 3f);
    }

    void goPanelActive()
    { 
        SoundControl.PlaySound("slide");
        
        goScoreTX.text = "Score: " + currentScore + " meters";
        goNewScoreTX.text = currentScore + " meters";
        scoreTX.SetActive(false);
        if (currentScore <= maxScore)
        {
            goPanel.SetActive(true);
        }
        else if (currentScore > maxScore)
        {
            newScorePanel.SetActive(true);
            
        }
    }

}
