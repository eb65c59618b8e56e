/*
 * Runs the in-level HUD for a timed driving level. On load it reads the chosen and unlocked level
 * from PlayerPrefs, takes that level's time limit and reward from Constant, and nearly freezes
 * play behind an objective dialog. Once that dialog closes, Update counts the timer down by
 * frames, shows the car's speed, and opens the fail dialog when time reaches zero. Win, fail and
 * pause dialogs open through coroutines after a short delay and slow or stop play through
 * Time.timeScale. Button handlers restore the time scale before resuming, changing steering mode
 * or loading a scene, and win rewards and unlocks are saved to PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class GamePlayHud : MonoBehaviour
{
    private int SelectedLevel;

    public GameObject PauseDialog, playercanvas, LevelComplete, LevelFail, rateUs;

    /// <summary>
    /// Coins picked up this run, raised by coinsPlus. setCoinsText shows ten per coin, while
    /// totalWinScore pays five per coin.
    /// </summary>
    private int countCoins;
    public Text showCountCoins;

    public Text timeLeft;
    public Text distance;
    public Text winReward, coins, totalCoins;

    public Text distanceFail;
    public Text coinsFail;
    public Text TotalCoinsFail;

    public int levelReward;

    public GameObject RccCamera;



    private RCC_CameraConfig cameraConfig;

    public GameObject cam;
    /// <summary>
    /// Toggle state for changecamer: 0 means cam is off and 1 means it is on.
    /// </summary>
    public int count = 0;

    private Animator anim;

    public GameObject Objectivedialog;

    public Text Objective, Timer;

    public bool isLevelComplete;
    private GameObject SoundManager;

    public GameObject GameplayMusic;

    public GameObject TimerPanel;

    /// <summary>
    /// Set once the timer reaches zero. Update's countdown condition excludes it, so the countdown
    /// stops and the fail dialog is started only once from there.
    /// </summary>
    public bool isLevelfail;

    private railngAnim rail;

    public Text countText;

    public int starsCount;

    private int score;

    public Text showTextSpeed;

    private RCC_CarControllerV3 carController;

    /// <summary>
    /// secondsPassed counts timer steps taken since the level started, and levelTime is the
    /// starting limit that Start copies from timeValue.
    /// </summary>
    private int secondsPassed, secondsLeft, levelTime;

    private distance dist;

    public LevelLoader loadCar;
    public bool carLoaded;

    public GameObject speedPanel;
    public Slider volume;
    public AudioSource myMusic;
    private SmoothFollow sm;

    public int selectedLevel;
    public int unlockedLevel;
    /// <summary>
    /// Remaining time in seconds. setTimer fills it during Awake and Update lowers it.
    /// </summary>
    public int timeValue;
    public int temp;
    /// <summary>
    /// Frame counter for the countdown, reset to zero each time a second is taken off.
    /// </summary>
    public int checker;
    public AdsCallingManager AdsManager;

    private static int addcount = 0;

    private void Awake()
    {
        AdsManager = FindObjectOfType<AdsCallingManager>();
        carLoaded = false;

        // The fallback is the field's current value, which is still 0 during Awake.
        score = PlayerPrefs.GetInt("score", score);


        loadCar = FindObjectOfType<LevelLoader>();

       
      

        selectedLevel = PlayerPrefs.GetInt("Selected_level", 1);
        Debug.Log("level load is " + selectedLevel);


        unlockedLevel = PlayerPrefs.GetInt("unlockLevel", 1);

        PlayerPrefs.SetInt("ChartBoastPart", 1);

        // Time.timeScale is global and carries over from the previous scene, so it is reset here
        // before ShowObjective lowers it again.
        Time.timeScale = 1.0f;

        TimerPanel.SetActive(false);

        ShowObjective();
    }

    /// <summary>
    /// Maps levels 1 to 10 onto their time limits in Constant, and any other level leaves timeValue
    /// unchanged. It runs inside ShowObjective during Awake, which is why Start can copy the limit
    /// into levelTime.
    /// </summary>
    private void setTimer()
    {

        if (selectedLevel == 1)
        {
            timeValue = Constant.timeLevel1;

        }
        else if (selectedLevel == 2)
        {
            timeValue = Constant.timeLevel2;

        }
        else if (selectedLevel == 3)
        {
            timeValue = Constant.timeLevel3;

        }
        else if (selectedLevel == 4)
        {
            timeValue = Constant.timeLevel4;

        }
        else if (selectedLevel == 5)
        {
            timeValue = Constant.timeLevel5;

        }
        else if (selectedLevel == 6)
        {
            timeValue = Constant.timeLevel6;

        }
        else if (selectedLevel == 7)
        {
            timeValue = Constant.timeLevel7;

        }
        else if (selectedLevel == 8)
        {
            timeValue = Constant.timeLevel8;

        }
        else if (selectedLevel == 9)
        {
            timeValue = Constant.timeLevel9;

        }
        else if (selectedLevel == 10)
        {
            timeValue = Constant.timeLevel10;

        }
    }

    /// <summary>
    /// Picks the reward for levels 1 to 10 and writes it into the win dialog's reward text. Any
    /// other level leaves both the reward and the text unchanged.
    /// </summary>
    private void setScore()
    {
        if (selectedLevel == 1)
        {
            levelReward = Constant.level1Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 2)
        {
            levelReward = Constant.level2Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 3)
        {
            levelReward = Constant.level3Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 4)
        {
            levelReward = Constant.level4Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 5)
        {
            levelReward = Constant.level5Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 6)
        {
            levelReward = Constant.level6Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 7)
        {
            levelReward = Constant.level7Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 8)
        {
            levelReward = Constant.level8Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 9)
        {
            levelReward = Constant.level9Reward;
            winReward.text = levelReward.ToString();

        }
        else if (selectedLevel == 10)
        {
            levelReward = Constant.level10Reward;
            winReward.text = levelReward.ToString();

        }

    }
    /// <summary>
    /// Alternates the extra camera object on and off with each call, using count as the state.
    /// </summary>
    public void changecamer()
    {


        if (count == 0)
        {
            count = 1;
            cam.SetActive(true);
            Debug.Log("here");


        }

        else if (count == 1)
        {
            cam.SetActive(false);
            count = 0;
        }
    }
    /// <summary>
    /// Drops the time scale close to zero rather than to zero, so the scene is nearly frozen while
    /// the objective is read, and CloseObjectiveDialog restores it. Each level from 1 to 10 shows
    /// its own objective text and hides the timer panel, and every level except 1 also hides the
    /// speed panel.
    /// </summary>
    private void ShowObjective()
    {
        Time.timeScale = 0.0000001f;

        if (selectedLevel == 1)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective1;
            setTimer();

            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 2)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective2;
            setTimer();
            TimerPanel.SetActive(false);
            speedPanel.SetActive(false);

        }
        else if (selectedLevel == 3)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective3;
            setTimer();
            TimerPanel.SetActive(false);
            speedPanel.SetActive(false);
        }


        else if (selectedLevel == 4)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective4;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 5)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective5;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 6)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective6;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 7)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective7;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 8)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective8;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 9)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective9;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }
        else if (selectedLevel == 10)
        {
            Objectivedialog.SetActive(true);
            Objective.text = Constant.PickObjective10;
            setTimer();
            speedPanel.SetActive(false);
            TimerPanel.SetActive(false);

        }

    }

    /// <summary>
    /// Starts the level by showing the timer panel and restoring normal time. Once Objectivedialog
    /// is inactive, Update begins the countdown.
    /// </summary>
    public void CloseObjectiveDialog()
    {
        TimerPanel.SetActive(true);
        Time.timeScale = 1.0f;
        Objectivedialog.SetActive(false);
        playercanvas.SetActive(true);
    }

    /// <summary>
    /// Runs after every Awake, so timeValue already holds this level's limit when it is copied into
    /// levelTime.
    /// </summary>
    void Start()
    {


        setScore();
        SoundManager = GameObject.FindGameObjectWithTag("Sound");
        carController = FindObjectOfType<RCC_CarControllerV3>();
        rail = FindObjectOfType<railngAnim>();
        anim = GetComponent<Animator>();
        levelTime = timeValue;
        sm = FindObjectOfType<SmoothFollow>();
        cameraConfig = FindObjectOfType<RCC_CameraConfig>();
    }


    void Update()
    {
        // The controller may not exist when Start runs, so once carLoaded is true it is searched
        // for each frame until found, and only then is the speed shown.
        if (carLoaded)
        {
            if (carController != null)
            {

                setSpeed();
            }
            else
            {
                carController = FindObjectOfType<RCC_CarControllerV3>();
            }
        }

        // The countdown runs only while no objective, pause or win dialog is active and the level
        // has not failed. Update runs every frame whatever the time scale, so these checks, and
        // not timeScale, are what stop the timer.
        if ((!Objectivedialog.activeInHierarchy) && (!PauseDialog.activeInHierarchy) && (!LevelComplete.activeInHierarchy) && (!isLevelfail))

        {
            convertedTime(timeValue);

            temp = timeValue * Constant.multiplier;
            // The timer is frame based: checker counts frames, and every Constant.multiplier
            // frames one second is taken off. With a multiplier of 30, a 90 second limit lasts
            // 2700 frames, so its real length depends on frame rate.
            checker++;
            temp--;
            if ((checker == Constant.multiplier) && (timeValue >= 0))
            {
                timeValue--;
                secondsPassed++;

                checker = 0;

            }

            // Reaching zero marks the level failed, so the condition above is false from the next
            // frame on.
            if (timeValue == 0)
            {

              

                isLevelfail = true;
                TimerPanel.SetActive(false);
                speedPanel.SetActive(false);
                ShowFailedDialog();
                
           



            }
        }

        if (myMusic != null)
        {
            // Applies the slider's value to the music volume every frame, so the volume slider
            // must be assigned whenever myMusic is.
            myMusic.volume = volume.value;
        }

        // levelTime holds the level's starting time, so this gives the seconds left. For example,
        // a 90 second level after 30 ticks shows "60s".
        secondsLeft = levelTime - secondsPassed;

        timeLeft.text = secondsLeft + "s";

    }

    /// <summary>
    /// Formats a second count as m:ss. For 125 seconds, minutes is 2 and seconds is 5, shown as
    /// "2:05".
    /// </summary>
    public void convertedTime(int timeValue)
    {
        int minutes = Mathf.FloorToInt(timeValue / 60F);

        int seconds = timeValue - minutes * 60;

        Timer.text = string.Format("{0:0}:{1:00}", minutes, seconds);
    }

    /// <summary>
    /// Needs a distance object in the scene. The total adds 0.2 per unit of distance (truncated), 3
    /// per second left, 5 per coin and the level reward. For example, distance 512, 40 seconds
    /// left, 6 coins and reward 100 give 102 + 120 + 30 + 100 = 352, which is shown and added to
    /// the saved coins.
    /// </summary>
    private void totalWinScore()
    {
        dist = FindObjectOfType<distance>();


        int distanceReward = (int)(dist.myDistance * 0.2);

        int timeReward = (secondsLeft * 3);

        int coinReward = countCoins * 5;

        int totalReward = distanceReward + timeReward + coinReward + levelReward;


        totalCoins.text = totalReward.ToString();
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + totalReward);
    }

    private void totalFailScore()
    {

    }

    public void ShowLevelCompleteDialog()
    {
        showAds();
        StartCoroutine(ShowLevelComplete());
        // This 300 coin bonus is saved at once, apart from the total that totalWinScore adds when
        // the dialog opens half a second later.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 300);




    }

    IEnumerator ShowLevelComplete()
	{
        // WaitForSeconds counts scaled time, so this delay runs at the current time scale.
        yield return new WaitForSeconds(0.5f);

        // After level 3, the rate prompt appears unless RateUs or RateUsLater has already set its
        // status.
        if (selectedLevel == 3)
        {
            if (!(Constant.GetRateUsStatus()))
            {
                rateUs.SetActive(true);
            }
        }

        LevelComplete.SetActive(true);
        totalWinScore();
        TimerPanel.SetActive(false);
        playercanvas.SetActive(false);
        // A time scale of zero halts physics and the car. The dialog's buttons reset it before
        // loading a scene.
        Time.timeScale = 0;
        Debug.Log("selected level" + PlayerPrefs.GetInt("Selected_level"));
        Debug.Log("unlock level" + PlayerPrefs.GetInt("unlockLevel"));


        // Only finishing the highest unlocked level unlocks the next one. Selected 4 with 4
        // unlocked raises unlocked to 5, while replaying level 2 with 5 unlocked changes nothing.
        if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
		{
            PlayerPrefs.SetInt("unlockLevel", (PlayerPrefs.GetInt("unlockLevel", 1) + 1));
            unlockedLevel = PlayerPrefs.GetInt("unlockLevel", 1);
        }

    }

    public void ShowFailedDialog()
    {
        showAds();
        StartCoroutine(ShowDialog());
    }

    IEnumerator ShowDialog()
    {
        // The dialog appears one second of scaled time after the call and then freezes the scene
        // with a zero time scale.
        yield return new WaitForSeconds(1.0f);
        TimerPanel.SetActive(false);
        speedPanel.SetActive(false);

        LevelFail.SetActive(true);
        Time.timeScale = 0;
        playercanvas.SetActive(false);

    }



    public void OnRestartPressed()
    {



        // Clears the shared XP value and resets the time scale, which would otherwise carry into
        // the reloaded scene. Awake then rereads the same saved Selected_level.
        Constant.PayerCurrentXP = 0.0f;
        Time.timeScale = 1.0f;
        PauseDialog.SetActive(false);

        playercanvas.SetActive(false);
        SceneManager.LoadScene("GamePlay 1");





    }

    public void OnHomePressed()
    {
        Time.timeScale = 1.0f;
        PauseDialog.SetActive(false);


        // Records the home screen as the current scene in Constant before the menu loads.
        Constant.CurrentScene = Constant.HomeScreen;
        SceneManager.LoadScene("MainMenu");





    }

    /// <summary>
    /// Level 10 stays selected and the scene reloads. Any other level advances both the static
    /// Constant.Selected_Level and the saved Selected_level by one, and Awake in the reloaded scene
    /// reads the saved value.
    /// </summary>
    public void OnNextPressed()
    {
        if (selectedLevel == 10)
        {
            PlayerPrefs.SetInt("Selected_level", 10);
            Constant.Isnext = true;
            SceneManager.LoadScene("GamePlay 1");
        }

        else
        {



            Constant.Isnext = true;

            Constant.Selected_Level = Constant.Selected_Level + 1;

            PlayerPrefs.SetInt("Selected_level", PlayerPrefs.GetInt("Selected_level", 1) + 1);

        }
        SceneManager.LoadScene("GamePlay 1");


    }

    public void OnPausePressed()
    {
        showAds();
        StartCoroutine(ShowPausewithDelay());
    }

    IEnumerator ShowPausewithDelay()
    {

        // For this one second delay the pause dialog is not yet active, so Update's countdown
        // keeps running. After that the near-zero time scale slows play, and the PauseDialog check
        // stops the timer.
        yield return new WaitForSeconds(1.0f);
        Time.timeScale = 0.0001f;
        PauseDialog.SetActive(true);
        playercanvas.SetActive(false);

    }

    public void OnResumePressed()
    {
        // Restores the time scale lowered by the pause and brings back the player controls.
        Time.timeScale = 1.0f;
        PauseDialog.SetActive(false);

        playercanvas.SetActive(true);
       
    }

    public void OnBackPressed()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
    }

    /// <summary>
    /// Marks rating as done so the level 3 prompt is not shown again, then opens the store page for
    /// Constant.Package_Name.
    /// </summary>
    public void RateUs()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        rateUs.SetActive(false);
        Constant.SetRateUsStatus(true);
        Application.OpenURL("market://details?id=" + Constant.Package_Name);
    }

    public void RateUsLater()
    {
        rateUs.SetActive(false);
        // Choosing later also sets the status, so the prompt is not offered again either.
        Constant.SetRateUsStatus(true);
    }


    public void setStarsText()
    {
        // Plays sound 5, then increments the star count and shows it.
        SoundManager.GetComponent<SoundManager>().PlaySound(5);
        starsCount = starsCount + 1;
        countText.text = starsCount.ToString();



    }


    public void setSpeed()
    {
        // The speed is truncated to a whole number for display.
        showTextSpeed.text = ((int)carController.speed).ToString();
    }

    public void setCoinsText()
    {


        showCountCoins.text = (countCoins * 10).ToString();


    }
    public void coinsPlus()
    {
        countCoins = countCoins + 1;
    }
    /// <summary>
    /// tilt, SteeringCanvas and dpad each set both RCC_Settings flags: tilt turns on the
    /// accelerometer, SteeringCanvas the wheel, and dpad neither. Each one also closes the pause
    /// dialog and restores full time.
    /// </summary>
    public void tilt()
    {

        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        PauseDialog.SetActive(false);
        playercanvas.SetActive(true);
        Time.timeScale = 1.0f;

    }

    public void SteeringCanvas()
    {
        PauseDialog.SetActive(false);
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        playercanvas.SetActive(true);
        Time.timeScale = 1.0f;


    }

    public void dpad()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        PauseDialog.SetActive(false);
        Time.timeScale = 1.0f;

        playercanvas.SetActive(true);
    }

    private void showAds()
    {

        // Relies on the AdsCallingManager found in Awake.
        AdsManager.showAdds();
    }

}
