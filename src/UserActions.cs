/*
 * UI handlers for the car scene. Awake hides every object tagged Carsher and Start hides the one
 * tagged Explosion. The explosion handler shows them all again and zeroes each listed
 * MeshDeformer's pressThreshold, so later crushes detach parts at once. Other handlers set mode
 * flags and speeds on rotationCar, and repair reloads the scene, with every fourth repair going
 * through an ad video instead.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UserActions : MonoBehaviour
{
    public RotationCar rotationCar;
    public Button buttonCrashing;
    public Button buttonHanding;
    public GameObject buttonExposion;
    public GameObject buttonRepair;
    public Slider sensitivitySlider;
    public GameObject settingCanvas;
    public GameObject carPrafab;
    private GameObject explosion;
    public AudioSource explosionSound;

    private GameObject[] crashers;
    public MeshDeformer[] meshDeformers;

    // Use this for initialization
    void Awake()
    {
        // This must run while the crushers are still active, because FindGameObjectsWithTag only
        // finds active objects; the cached array lets Explosion_Action show them again.
        crashers = GameObject.FindGameObjectsWithTag("Carsher");
        foreach (GameObject crusher in crashers)
        {
            crusher.SetActive(false);
        }
    }

    void Start()
    {
        // The Explosion object has to be active when the scene starts, or this lookup finds
        // nothing.
        explosion = GameObject.FindGameObjectWithTag("Explosion");
        explosion.SetActive(false);

    }

    public void Crashign_Action()
    {
        rotationCar.isCrashing = true;
        buttonCrashing.interactable = false;
        buttonHanding.interactable = true;
    }

    public void Handign_Action()
    {
        rotationCar.isCrashing = false;
        buttonCrashing.interactable = true;
        buttonHanding.interactable = false;
    }

    public void Dragging_Action()
    {
        rotationCar.isDragging = true;
        // isClicked stays false until _ReleaseButton runs, a tenth of a frame's duration after
        // pointer up (about 0.0017 s at 60 fps).
        rotationCar.isClicked = false;
        Debug.Log("Dragging_Action");
    }

    public void PointerUp_Action()
    {
        rotationCar.isDragging = false;
        Invoke("_ReleaseButton", 0.1f * Time.deltaTime);
    }

    public void Settings_Action()
    {
        settingCanvas.SetActive(true);
    }

    public void SettingsOk_Action()
    {
        // The value returned by PlayerPrefsHelper.Save is cast to int, and lerpSpeed copies that
        // integer.
        rotationCar.speed = (int)PlayerPrefsHelper.Save("Speed", rotationCar.speed); 
        rotationCar.lerpSpeed = rotationCar.speed;
        settingCanvas.SetActive(false);
    }

    public void Sensitivity_Action()
    {
        rotationCar.speed = (int)sensitivitySlider.value;
        rotationCar.lerpSpeed = sensitivitySlider.value;
    }

    public void Explosion_Action()
    {
        // An active explosion means this has already run, so repeated presses do nothing.
        if (explosion.activeSelf)
        {
            return;
        }

        explosion.SetActive(true);

        foreach (GameObject crusher in crashers)
        {
            try
            {
                crusher.SetActive(true);
            }
            catch(Exception)
            {

            }
        }

        for(int i = 0; i < meshDeformers.Length; ++i)
        {
            try
            {
                meshDeformers[i].pressThreshold = 0;
            }
            catch(Exception)
            {

            }
        }

        // The swap to the Repair button happens only when explosionSound is assigned and not
        // already playing.
        if (explosionSound && !explosionSound.isPlaying)
        {
            explosionSound.Play();
            buttonExposion.SetActive(false);
            buttonRepair.SetActive(true);
        }
    }

    public void Repair_Action()
    {
        // The counter under key tyu persists across reloads: three presses reload and count 1, 2,
        // 3, then the fourth shows the video and resets it to 0.
        int count = PlayerPrefs.GetInt("tyu", 0);
        if (count == 3)
        {
            // On this path the scene reloads only when the ad code calls onVideoFinished.
            AdsController.Instance().onVideoFinished = _Repair;
            AdsController.Instance().TryToShowVideoBanner();
            count = 0;
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            count += 1;
        }
        PlayerPrefs.SetInt("tyu", count);       
    }

    private void _Repair()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void _ReleaseButton()
    {
        Debug.Log("_ReleaseButton");
        rotationCar.isClicked = true;
    }
}
