/*
 * Runs the game's UI as one persistent singleton that survives scene loads and starts the game
 * frozen with a time scale of 0. UI buttons call its public methods, which switch between the HUD,
 * pause, menu and failed panels and toggle the time scale between running and frozen. Movement
 * buttons set static press flags, and the score field is copied to the on-screen text every frame.
 * Sound state, last score and highest score are kept in PlayerPrefs, and the reset methods put the
 * score, level and the Upgrade singleton back to their starting values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIManager : MonoBehaviour
{

    public static GUIManager instance;
    public GameObject HUDPanel, PausePanel, MenuPanel, FailedPanel;
    public Button soundButton;
    public Sprite soundOnSprite, soundOffSprite;
    /// <summary>
    /// Static press flags, each true only between its button's down and up handler, so they can be
    /// read without an instance.
    /// </summary>
    public static bool leftRun, leftWalk, rightWalk, rightRun;
    public int score;
    public Text ScoreText, highestScore,levelScore,levelText;
    public AudioSource source;
    public int levelNumber = 1;

	
	private void Awake() {
        DontDestroyOnLoad(this.gameObject);
        // A later copy destroys only this component, while its GameObject stays alive through
        // DontDestroyOnLoad.
        if (instance != null){//if there is already object of this class (singleton)
            Destroy(this);
        } else {
            instance = this;
        }

        Time.timeScale = 0;

        // Defaults are written only when a key is missing, so a saved sound choice or score
        // survives restarts.
        if(!PlayerPrefs.HasKey("Sound")) {
            PlayerPrefs.SetInt("Sound", 1);
        }
        if (!PlayerPrefs.HasKey("Score"))
        {
            PlayerPrefs.SetInt("Score", 0);
        }
    }

	// Use this for initialization
	void Start () {

        leftRun = false;
        leftWalk = false;
        rightRun = false;
        rightWalk = false;


        // Sound is stored as 0 for muted and 1 for on, and the button sprite is set to match it.
        if(PlayerPrefs.GetInt("Sound")==0){
            soundButton.image.sprite = soundOffSprite;
            source.mute = true;
        } else {
            soundButton.image.sprite = soundOnSprite;
            source.mute = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
		// Escape pauses only while the HUD is showing, so it cannot pause again from a menu or the
		// pause screen.
		if (Input.GetKeyUp(KeyCode.Escape) && HUDPanel.activeSelf) {
            Pause();
        }

        if (Input.GetKeyUp(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }

        if(HUDPanel.activeSelf || FailedPanel.activeSelf || PausePanel.activeSelf) {
            ScoreText.text = instance.score.ToString();
        } else {
            // Outside play, the highest score is shown, which reads as 0 when the key was never
            // written.
            ScoreText.text = PlayerPrefs.GetInt("HighestScore").ToString();
        }
	}

    public void RightWalkDown() {
        rightWalk = true;
    }

    public void RightWalkUp() {
        rightWalk = false;
    }

    public void LeftWalkDown() {
        leftWalk = true;
    }

    public void LeftWalkUp() {
        leftWalk = false;
    }

    public void RightRunDown() {
        rightRun = true;
    }

    public void RightRunUp() {
        rightRun = false;
    }

    public void LeftRunDown() {
        leftRun = true;
    }

    public void LeftRunUp() {
        leftRun = false;
    }

    public void TimeScale() {
        // Only an exact 1 freezes time; any other value, such as 0 or 0.5, sets it to 1.
        if(Time.timeScale == 1) {
            Time.timeScale = 0;
        } else {
            Time.timeScale = 1;
        }
    }

    public void Pause() {
        // Pause and Resume each toggle time once, so every Pause must be matched by one Resume.
        TimeScale();
        HUDPanel.SetActive(false);
        PausePanel.SetActive(true);
    }

    //Button
    public void PlayButton() {
        // Loads the scene at build index 1; the panels are switched right away, and this object
        // keeps them across the load.
        SceneManager.LoadScene(1);
        HUDPanel.SetActive(true);
        MenuPanel.SetActive(false);
    }

    //Button
    public void ToggleSound() {
        source.mute = !source.mute;
        if (source.mute) {
            PlayerPrefs.SetInt("Sound", 0);
            soundButton.image.sprite = soundOffSprite;
        } else {
            PlayerPrefs.SetInt("Sound", 1);
            soundButton.image.sprite = soundOnSprite;
        }
    }

    //Button
    public void Resume() {
        TimeScale();
        PausePanel.SetActive(false);
        HUDPanel.SetActive(true);
    }

    //Button
    public void Restart() {
        SceneManager.LoadScene(1);
        PausePanel.SetActive(false);
        FailedPanel.SetActive(false);
        HUDPanel.SetActive(true);
        Player_Controller.isDead = false;
        instance.score = 0;
        Upgrade.instance.forwardSpeed = 7;
        Upgrade.instance.ground.color = Color.green;
        Upgrade.instance.platform.color = Color.blue;
        // Cancels every pending Invoke on this component.
        CancelInvoke();

        if (levelText.gameObject.activeSelf)
        {
            levelText.gameObject.SetActive(false);
        }

        levelNumber = 1;
    }

    //Button
    public void Menu() {
        MenuPanel.SetActive(true);
        FailedPanel.SetActive(false);
        PausePanel.SetActive(false);
        Player_Controller.isDead = false;
        instance.score = 0;

        if (levelText.gameObject.activeSelf)
        {
            levelText.gameObject.SetActive(false);
        }

        levelNumber = 1;
    }

    public void ShowFailedPanel() {
        // The FailedPanel check stops a second call from toggling time back on or saving the score
        // twice.
        if(Player_Controller.isDead && !FailedPanel.activeSelf)
        {
            
            // The score is saved before the compare; with a score of 12 and a high score of 9, the
            // high score becomes 12.
            PlayerPrefs.SetInt("Score", instance.score);
            if (PlayerPrefs.GetInt("HighestScore") < PlayerPrefs.GetInt("Score"))
            {
                PlayerPrefs.SetInt("HighestScore", PlayerPrefs.GetInt("Score"));
            }
            highestScore.text = PlayerPrefs.GetInt("HighestScore").ToString();
            levelScore.text = PlayerPrefs.GetInt("Score").ToString();

            if (levelText.gameObject.activeSelf)
            {
                levelText.gameObject.SetActive(false);
            }

            FailedPanel.SetActive(true);
            HUDPanel.SetActive(false);
            TimeScale();

            instance.score = 0;
            Upgrade.instance.forwardSpeed = 7;
            Upgrade.instance.ground.color = Color.green;
            Upgrade.instance.platform.color = Color.blue;
            CancelInvoke();

            if (levelText.gameObject.activeSelf)
            {
                levelText.gameObject.SetActive(false);
            }

            levelNumber = 1;
        }
    }

	//Button
	public void Quit() {
        Application.Quit();
    }

}
