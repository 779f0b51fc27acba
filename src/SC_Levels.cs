/*
 * Levels menu. Awake publishes the star setting to GameParameters, numbers each child button of
 * goLevels from 1 in order, and turns on their stars when configured. A level click stores that
 * button's level and loads Game through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SC_Levels : MScene {

    [SerializeField]
    private bool isStarsAvaliable;

    [SerializeField]
    private Transform goLevels;

    protected override void Awake()
    {
        base.Awake();

        GameParameters.useStarsSystem = isStarsAvaliable;

        // Set lvl numbers; set stars opening
        SCL_Button btn;
        for (int i=0; i<goLevels.childCount; i++)
        {
            // Every direct child needs an SCL_Button, since the result is used without a check.
            btn = goLevels.GetChild(i).GetComponent<SCL_Button>();
            btn.SetIndex(i+1);
            if(isStarsAvaliable)
                btn.TurnOnStars();
        }
    }

    public void BtnLevel_Click(SCL_Button btn)
    {
        int lvl = btn.levelAttached;
        print(lvl);
		GameParameters.currentLevel = lvl;
        SC_Loading.StartLoadingScene("Game");
	}

    /// <summary>
    /// Virtual back click
    /// </summary>
    public override void OnBack_Click(){
        SceneManager.LoadScene("Start");
    }
}
