// Stand-in for the ad service: there is no ad network, so a video that is asked for is logged and
// counts as watched at once.
using UnityEngine;

public class AdsController {
    static AdsController instance;

    public Action onVideoFinished;

    public static AdsController Instance() => instance ??= new AdsController();

    public void TryToShowVideoBanner() {
        Debug.Log("Ads: a video banner was asked for");
        onVideoFinished?.Invoke();
    }
}
