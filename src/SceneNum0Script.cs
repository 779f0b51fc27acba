using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneNum0Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void ClickPlay()
    {
        // Loads by build index 1, so it depends on the order in the build settings.
        SceneManager.LoadScene(1);
     }
	
	// Update is called once per frame
	void Update () {
	
	}


}
