using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level button of the levels scene. Level 1 is always open; the others open when SC_Game saves a
/// win in the level before.
/// </summary>
public class SCL_Button : MonoBehaviour {

    [HideInInspector]
    public int levelAttached;

    [SerializeField]
    private Text txtLevel;

    [SerializeField]
    private Button button;

    [SerializeField]
    private GameObject[] imgStar;

    public void SetIndex(int index){
        levelAttached = index;
        txtLevel.text = index.ToString();
        button.interactable = index == 1 || PlayerPrefs.GetInt("level_" + index + "_unlocked", 0) == 1;
    }

    public void TurnOnStars(){
        int stars = PlayerPrefs.GetInt("level_" + levelAttached + "_stars", 0);
        for(int i = 0; i < imgStar.Length; i++){
            imgStar[i].SetActive(i < stars);
        }
    }
}
