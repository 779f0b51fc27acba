/*
 * Fades an overlay image in or out on top of SC_Game's pausable loop. btnTurn flips the target,
 * and each unpaused frame GameUpdate moves the alpha toward 1 or 0 at 0.5 per second with random
 * jitter. Once it settles at 1, the alpha keeps flickering up to 0.2 below it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : SC_Game {

    private WebCamTexture webCamTexture;
    public RawImage imgCam;
    public CanvasScaler cS;
    public Image img;
    public CameraFilterPack_AAA_SuperComputer filt;

    public bool turned = false;
    private float state;
    private float speed = 0.5f;

    IEnumerator StartAD()
    {
        while(true)
        {
            yield return new WaitForSeconds(120);

        }
    }

    public void btnTurn()
    {
        turned = !turned;
    }

    protected override void GameUpdate()
    {
        float endState = turned ? 1 : 0;
        if (state != endState)
        {
            // Example: at 60 fps this adds about 0.0083 per frame, so a full fade takes two
            // seconds.
            state += speed * Time.deltaTime * (turned ? 1 : -1);
            // Clamping lands state exactly on 0 or 1, so the equality check above stops the fade.
            if (turned && state > endState)
            {
                state = endState;
            }
            if (!turned && state < endState)
            {
                state = endState;
            }

            Color tmp = img.color;
            tmp.a = state + Random.Range(-0.1f, 0.1f);
            img.color = tmp;
        }
        else
        {
            if (endState != 0)
            {
                Color tmp = img.color;
                tmp.a = endState + Random.Range(-0.2f, 0f);
                img.color = tmp;
            }
        }
    }

    protected override void GameFixedUpdate()
    {

    }
}
