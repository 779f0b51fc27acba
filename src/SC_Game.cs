using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Base controller for the game scene. Subclasses put per-frame logic in GameUpdate and
/// GameFixedUpdate, which do not run while isPause is set.
/// </summary>
public class SC_Game : MScene {

    [SerializeField]
    private PopupManager popupManager;

    #region Properties

    /// <summary>
    /// Current game level. Simple cast to int GameParameters.currentLevel
    /// </summary>
    public int currentLevel {
        get{
            return GameParameters.currentLevel;
        }
    }

    /// <summary>
    /// is game paused
    /// </summary>
    private float oldTimeScale;
    protected bool isPause;

    /// <summary>
    /// Current game score.
    /// Saves to GameParameters.scoreCurrent
    /// </summary>
    public int score{
        get {
            return GameParameters.scoreCurrent;
        }
        set {
            GameParameters.scoreCurrent = value;
        }
    }

    #endregion


    #region object methods

    /// <summary>
    /// Time.timeScale carries across scene loads. A reload after pausing or finishing a level would
    /// otherwise start frozen at 0.
    /// </summary>
    protected override void Awake(){
        base.Awake ();
        score = 0;
        Time.timeScale = 1;
    }

    #endregion

    #region UI

    /// <summary>
    /// Virtual back click
    /// </summary>
    public override void OnBack_Click(){
        // Back goes to level select only if the start scene enabled levels.
        SceneManager.LoadScene(GameParameters.useLevels ? "Levels" : "Start");
    }

    #endregion


    private void Update()
    {
        // Escape handling keeps working while paused.
        base.Update();
        if (!isPause)
        {
            GameUpdate();
        }
    }

    protected virtual void GameUpdate()
    {

    }

    private void FixedUpdate ()
    {
        base.FixedUpdate ();
        if (!isPause)
        {
            GameFixedUpdate();
        }
    }

    protected virtual void GameFixedUpdate()
    {

    }

    #region Level end actions

    /// <summary>
    /// здесь совершаются действия с результатами как количество денег, статус пройдено/непройдено и т.д.
    /// </summary>
    private void OnCompleteActions (bool win)
    {
        // Level end
        isPause = true;
        // Saves the time scale so the menu buttons can restore it. A scale of 0 freezes physics
        // and scaled time.
        oldTimeScale = Time.timeScale;
        Time.timeScale = 0;

        // open new level
        if(win){
            // The next level's unlock flag is stored under the key "level_<n+1>_unlocked".
            PlayerPrefs.SetInt("level_"+ (currentLevel + 1) + "_unlocked", 1);
        }

        // score
        if (GameParameters.useScores) {
            // Reads the stored high score every time, so scoreHigh is correct for the popup even
            // if it was never loaded this session.
            GameParameters.scoreHigh = PlayerPrefs.GetInt("HighScore", 0);
            if (score > GameParameters.scoreHigh) {
                GameParameters.scoreHigh = score;
                PlayerPrefs.SetInt("HighScore", score);
            }
        }


        // try saving scores
        PlayerPrefs.Save();
    }

    /// <summary>
    /// сообщить об окончании уровня (победа/поражение 
    /// </summary>
    /// <param name="win">If set to <c>true</c> win.</param>
    public void LevelComplete (bool win)
    {
        // isPause doubles as a guard. A second completion call is ignored, and so is one made
        // while paused.
        if (!isPause)
        {
            OnCompleteActions(win);
            popupManager.LevelComplete(win);
        }
    }

    /// <summary>
    /// сообщить об окончании уровня (победа/поражение) и выдать звёзды за прохождение
    /// </summary>
    /// <param name="win">If set to <c>true</c> win.</param>
    /// <param name="starsCount">Stars count 0 - 3</param>
    public void LevelComplete (bool win, int starsCount)
    {
        if(!isPause){

            if(!GameParameters.useStarsSystem)
                Debug.LogWarning("Вы выводите звёзды за прохождение, но не включили их на сцене уровней.");
    
            // Stars only ever go up. A stored 3 followed by a new 1 stays 3.
            int prevStars = PlayerPrefs.GetInt("level_"+ currentLevel + "_stars", 0); 
            if(starsCount > prevStars ){
                PlayerPrefs.SetInt("level_"+ currentLevel + "_stars", starsCount);
            }

            OnCompleteActions(win);
            popupManager.LevelComplete(win, starsCount);
        }
    }
    #endregion

	#region Buttons pause menu

	public void BtnPause_Click(){
        if (!isPause)
        {
            isPause = true;		
            oldTimeScale = Time.timeScale;
            Time.timeScale = 0;
            popupManager.SetPause(true);
        }
	}

	public void BtnMenu_Click(){
		// Restores the time scale before loading, because the frozen scale would carry into the
		// next scene.
		Time.timeScale = oldTimeScale;
		SceneManager.LoadScene("Start");
	}

	public void BtnRestart_Click(){
		Time.timeScale = oldTimeScale;
		SceneManager.LoadScene("Game");
	}

	public void BtnResume_Click(){
        popupManager.SetPause(false);
		isPause = false;
		Time.timeScale = oldTimeScale;	
	}

    #endregion

    #region Buttons complete menu

    public void BtnNext_Click(){
		Time.timeScale = oldTimeScale;
        if(!GameParameters.useLevels)
            Debug.LogWarning("Вы уверены, что вам нужна эта кнопка?");
        SceneManager.LoadScene(GameParameters.useLevels ? "Levels" : "Start");
    }


    #endregion

}
