/*
 * Start menu. Awake publishes its level and score toggles to GameParameters for later scenes. Play
 * opens Levels when levels are on and otherwise loads Game through the loading scene; Escape does
 * nothing here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SC_Start : MScene {

    [SerializeField]
    private bool isLevelsAvaliable;

    [SerializeField]
    private bool isScoresAvaliable;

    protected override void Awake()
    {
        base.Awake();
        GameParameters.useLevels = isLevelsAvaliable;
        GameParameters.useScores = isScoresAvaliable;
    }

    public void BtnPlay_Click(){
        if(isLevelsAvaliable){
            SceneManager.LoadScene("Levels");
        } else {
           SC_Loading.StartLoadingScene("Game");
        }
    }

	/// <summary>
    /// Virtual back click
    /// </summary>
    public override void OnBack_Click(){
        
    }
}
