/*
 * Drives the menu and round lifecycle through three static flags read by other scripts: start,
 * gameOver and playAgain, which Start resets on each scene load. StartGame spawns a random plane
 * with an upward push and builds one of two rock layouts chosen at Start, and a second later the
 * plane's collider becomes solid. PlayAgain may show an interstitial and then reloads the scene
 * 0.2 seconds later, which rebuilds everything. It also loads the banner and interstitial ads,
 * toggles music with a saved preference, and switches between the main and info panels.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class MenuControl : MonoBehaviour
{

    private InterstitialAd interstitial;
    private BannerView bannerView;
    public static bool start, gameOver,playAgain;
    public Text maxScoreTX;
    public GameObject mainMenuPanel, infoPanel, currentScoreText, musicControl,musicOffButton,musicOnButton;
    public GameObject[] planesPreFab;
    GameObject plane;
    public GameObject settings;
    static AudioSource audioSrc;
    private int rockLayout;
    CircleCollider2D circle;

    string bannerReklamID = "YOUR_BANNER_AD_UNIT_ID";
    string gecisreklamID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    void Start()
    {

        RequestInterstitial();
        RequestBanner();

        rockLayout = Random.Range(0, 2);
        audioSrc = GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>();
        maxScoreTX.text = PlayerPrefs.GetInt("maxScore_458624") + " meters";
        start = false;
        // gameOver starts true, so Player ignores taps and GameControl does not count score while
        // the menu is up.
        gameOver = true;
        playAgain = false;
        if(PlayerPrefs.GetInt("MusicOff_1468523") == 1)
        {
            // A saved value of 1 keeps the music paused across launches.
            MusiOff();
        }
        
    }

    void Update()
    {

       
        if (start)
        {
                Vector3 targetScale = new Vector3(0f, 0f, 1);
                Vector3 currentScale = mainMenuPanel.transform.localScale;
                float speed = 20f;
                mainMenuPanel.transform.localScale = Vector3.Lerp(currentScale, targetScale, speed * Time.deltaTime);
                // Invoke is queued again every frame while start is true, so the panel keeps
                // shrinking until MainMenuCancel hides it about half a second later.
                Invoke("MainMenuCancel", 0.5f);
        }
        if (Input.GetMouseButtonDown(0))
        {
            // The banner is destroyed on the first tap or click anywhere.
            bannerView.Destroy();
        }
       
    }

    void MainMenuCancel()
    {
        mainMenuPanel.SetActive(false);
    }

    public void StartGame()
    {
        start = true;
       
        settings.SetActive(false);
        SoundControl.PlaySound("slide");
        currentScoreText.SetActive(true);
        gameOver = false;
        // Random.Range(0, 4) gives 0 to 3, so planesPreFab needs at least four entries.
        int planeIndex = Random.Range(0, 4);
       
        float startForce = 650f;
        Vector2 startLoc = new Vector2(-5.89f, -6);
        plane = Instantiate(planesPreFab[planeIndex], startLoc, transform.rotation);
        Rigidbody2D planeRb = plane.GetComponent<Rigidbody2D>();
        planeRb.AddForce(Vector2.up * startForce);

        if (rockLayout == 0)
        {
            Rocks.instance.ARockUpIns();
            Rocks.instance.ARockDownIns();
        }
        else
        {
            Rocks.instance.BRockUpIns();
            Rocks.instance.BRockDownIns();
        }
        // Ready clears isTrigger on the plane's collider after one second, so the plane takes
        // collisions only from then on.
        Invoke("Ready", 1f);
    }
    void Ready()
    {
        plane.GetComponent<CircleCollider2D>().isTrigger = false;
    }

    public void PlayAgain()
    {
        SoundControl.PlaySound("slide");
        settings.SetActive(true);
        playAgain = true;
        // The ad shows only when GameControl's counter is 3, which is every third play, and only
        // if the ad has finished loading.
        if(GameControl.instance.playCount == 3 && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        Invoke("RestartGame", 0.2f);
    }
    public void Quit()
    {
        SoundControl.PlaySound("click");
        Application.Quit();
    }
    public void RestartGame()
    {
        // The interstitial is destroyed before the reload, and the reloaded scene's Start requests
        // a fresh one.
        interstitial.Destroy();
        SceneManager.LoadScene("SampleScene");
    }

    public void MusiOff()
    {  
        audioSrc.Pause();
        musicOnButton.SetActive(false);
        musicOffButton.SetActive(true);
        PlayerPrefs.SetInt("MusicOff_1468523", 1);
    }
    public void MusiOn()
    {  
        audioSrc.Play();
        musicOnButton.SetActive(true);
        musicOffButton.SetActive(false);
        PlayerPrefs.SetInt("MusicOff_1468523", 0);
    }

    public void MailTo()
    {
        SoundControl.PlaySound("click");
        Application.OpenURL("mailto:support@example.com?subject=FlappyFurious");
    }
    public void Back()
    {
        SoundControl.PlaySound("click");
        mainMenuPanel.SetActive(true);
        infoPanel.SetActive(false);
    }

    public void InfoPanel()
    {

        SoundControl.PlaySound("click");
        if (!infoPanel.activeSelf)
        {
            infoPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
        }
        else
        {
            infoPanel.SetActive(false);
            mainMenuPanel.SetActive(true);
        }
    }
    private void RequestBanner()
    {
        bannerView = new BannerView(bannerReklamID, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(gecisreklamID);

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
}
