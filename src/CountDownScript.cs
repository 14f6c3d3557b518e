using UnityEngine;
using UnityEngine.UI;

using TowerDefense.Level;

using TowerDefense.UI.HUD;

/// <summary>
/// Counts down once per second from the level's countdownTimer. At zero it starts the wave and
/// destroys its own GameObject.
/// </summary>
public class CountDownScript : MonoBehaviour
{
    private int count;
    public Text countDown;
    private int i;
    public GameObject startBtn;
    private AudioSource drumSound;
    public BuildTowerMenu _build;
    private LevelManager levelManager;
    private TutorialLevelManager tutorialLevelManager;

    // Start is called before the first frame update
    void Start()
    {
        drumSound = GetComponent<AudioSource>();
        i = 0;
        if (Globals.gameType == GameType.Game) {
            levelManager = FindObjectOfType<LevelManager>();
            // Globals.levelSelected must be a valid index into levelListItem.
            count = levelManager.levelListItem[Globals.levelSelected].countdownTimer;

            // The timer starts by itself only in Game mode. In tutorial mode StartTimer must be
            // called.
            StartTimer();
        }
        else {
            tutorialLevelManager = FindObjectOfType<TutorialLevelManager>();
            count = tutorialLevelManager.levelListItem[Globals.levelSelected].countdownTimer;
        }
        Debug.Log("Countdown Timer " + count);
        
    }

    public void Stop()
    {
        CancelInvoke();
    }

    public void StartTimer()
    {
        // The first tick comes after one second. With count 10 the display shows 9 down to 0, and
        // the wave starts after ten seconds.
        InvokeRepeating("Timer", 1f, 1f);
    }

    void Timer()
    {
        // plays sound if enabled every second
        if (Globals.appSettings != null) {
            if (Globals.appSettings.IsSound == true) {
                drumSound.Play();
            }
        }
        
        count--; // every second count down time
        countDown.text = count.ToString(); // sets displayed time to count down time
        // A starting count of 0 or below steps past zero, so the wave never starts automatically.
        if (count == 0) {
            // auto start wave (equals button press on wave button)
            _build.StartWaveByCountdown(startBtn);
            Destroy(this.gameObject); // destroy timer
        }
             
    }
}
