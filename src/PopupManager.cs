/*
 * Shows the pause and end-of-level panels. SetPause toggles the dark backdrop together with the
 * pause panel. LevelComplete hides the pause button, shows the completion panel with the win or
 * fail marker and, when scores are on, fills both score texts from GameParameters. The star
 * variant also shows the first stars images.
 */
using UnityEngine;
using UnityEngine.UI;


public class PopupManager : MonoBehaviour {

    [SerializeField]
    private GameObject btnPause;

    [SerializeField]
    private GameObject backDark;

    [SerializeField]
    private GameObject pnlPause;

    [SerializeField]
	private GameObject pnlComplete;

    [SerializeField]
    private GameObject pnlStars;

    [SerializeField]
    private GameObject[] imgStar;

    [SerializeField]
    private GameObject goWin;

    [SerializeField]
    private GameObject goFail;

    [SerializeField]
    private GameObject pnlScores;

    [SerializeField]
    private Text txtHighScore;

    [SerializeField]
    private Text txtCurScore;


    public void SetPause(bool value){
        backDark.SetActive(value);
		pnlPause.SetActive(value);
    }

    private void OnComplete (bool win)
    {
        btnPause.SetActive(false);
        backDark.SetActive(true);
        pnlComplete.SetActive(true);
        (win ? goWin : goFail).SetActive(true);

        if(GameParameters.useScores){
            pnlScores.SetActive(true);
            txtCurScore.text = GameParameters.scoreCurrent.ToString();
            txtHighScore.text = GameParameters.scoreHigh.ToString();
        }

    }

    public void LevelComplete (bool win)
    {
        OnComplete(win);
    }

    public void LevelComplete (bool win, int stars)
    {
        OnComplete(win);
        pnlStars.SetActive(true);
     
        // stars must not exceed imgStar.Length; zero or a negative count shows no stars.
        for(int i=0;i<stars;i++){
             imgStar[i].SetActive(true);
         }
    }
}
