/*
 * Shows a loading screen while another scene loads. StartLoadingScene keeps the target in a static
 * field and opens Loading, whose Start begins an async load with activation held back. Promo shows
 * each sprite for half a second, then allows activation, so the switch waits at least 0.5 seconds
 * per sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SC_Loading : MScene {

    private static string loadingScene;

    private AsyncOperation game;

    [SerializeField]
    private Transform loadingBar;

    [SerializeField]
    private Image promoBoard;
    [SerializeField]
    private Sprite[] promoScreen;

    private void Start(){
        game = SceneManager.LoadSceneAsync(loadingScene);
        game.allowSceneActivation = false;
        StartCoroutine( Promo() );
   }

    private void Update(){
        
    }

	public static void StartLoadingScene(string scene){
		loadingScene = scene;
        SceneManager.LoadScene("Loading");        
	}

    IEnumerator Promo(){
        foreach(Sprite s in promoScreen){
            promoBoard.sprite = s;
            yield return new WaitForSeconds(0.5f);
        }

        game.allowSceneActivation = true;
    }
}
