/*
 * Runs the round as a singleton. Awake counts connected joysticks as players (at least one) and
 * finds the CarUserControl. Start hands these and the timing settings to ControlAssign and starts
 * the clock. Update passes on the player count, advances the round time while started, and drives
 * ControlAssign's redeal timer. Checkpoints report progress through increaseTilesPassed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;

public class GameManager : MonoBehaviour {

    public GameObject playerUI;
    public float maxTime;
    public int targetTiles;
    private int numPlayers = 4;
    public int numCarControls = 5;
    public int minSecToRadioChange = 45;
    public int maxSecToRadioChange = 75;
    private float timePassed;
    private int tilesNeeded = 15;
    private bool gameStarted = false;
    private static CarUserControl CUC;

    private int tilesPassed;

    public static GameManager instance = null;

    public GameManager() {

    }

    void Awake() {
         CUC = FindObjectOfType<CarUserControl>();
        numPlayers = Input.GetJoystickNames().Length; 
        if (numPlayers < 1)
            numPlayers = 1;
        // The first GameManager becomes instance; any later one destroys its own GameObject.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
        }
    }

    void Start() {
        ControlAssign.init(numCarControls, numPlayers, minSecToRadioChange, maxSecToRadioChange, playerUI, CUC);
        startGame();
    }

    public void startGame() {
        gameStarted = true;
    }

    public void increaseTilesPassed() {
        tilesPassed++; 
        Debug.Log("checkpoints: "+tilesPassed);
    }

    public void resetGame() {
        tilesPassed = 0;
        timePassed = 0;
        gameStarted = false;
    }


    /// <summary>
    /// Not clamped: this goes negative once timePassed exceeds maxTime.
    /// </summary>
    public float timeLeft() {
        return (maxTime - timePassed);
    }

    /// <summary>
    /// Not clamped: this goes negative once more tiles than targetTiles are passed.
    /// </summary>
    public int tilesLeft() {
        return (targetTiles - tilesPassed);
    }

    public void Update() {
        // Re-read every frame and handed on, so a joystick plugged in later joins at the next deal.
        numPlayers = Input.GetJoystickNames().Length;
        if (numPlayers < 1)
            numPlayers = 1;
        ControlAssign.setNumPlayer(numPlayers);
        if (gameStarted) {
            timePassed += Time.deltaTime;
        }

        // Called every frame whether or not gameStarted is set, so control redeals continue after
        // resetGame.
        ControlAssign.update();
        
    }

   
}
