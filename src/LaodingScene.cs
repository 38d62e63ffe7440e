/*
 * Loads a scene asynchronously, on enable from inspector values when OnStart is set or when
 * startScene is called, and shows the load progress on LoadingBar. Once progress reaches half, it
 * requests at most one ad of the SelectAd kind per load through IntegrationManager. The banner is
 * hidden when loading "Gameplay" and shown for any other scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LaodingScene : MonoBehaviour {

    public enum MyAds {UnityVideoAds,HeyzapVideoAds,AdmobInterstitial}
    public Image LoadingBar;
    public string LoadSceneName = "MainMenu";
    public bool isLoading=false,isAddShowing=false;
    public MyAds SelectAd;
    AsyncOperation loadOperation;

    public bool OnStart=false;
    void OnEnable () {
        if (OnStart)
        {
            startScene(LoadSceneName, isLoading, isAddShowing);
        }
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The bar follows progress only when startScene got isPlay true; the load itself runs
        // either way.
        if (isLoading && loadOperation != null)
        {
            LoadingBar.fillAmount = loadOperation.progress;
            if (loadOperation.progress>=0.5f && isAddShowing)
            {
                if (SelectAd == MyAds.HeyzapVideoAds)
                {
                    IntegrationManager.Instance.ShowVideoAds("Heyzapp");
                }
                else if (SelectAd == MyAds.UnityVideoAds)
                {
                    IntegrationManager.Instance.ShowVideoAds("Unity");
                }
                else if (SelectAd == MyAds.AdmobInterstitial)
                {
                    IntegrationManager.Instance.ShowStaticAd("Admob");
                }
                // Cleared so the ad is requested once, not every frame past the halfway point.
                isAddShowing = false;
            }
        }

    }

    public void startScene(string SceneName ,bool isPlay,bool canAdShow)
    {
        print("Loading Scene : " + SceneName);
        LoadSceneName = SceneName;
        isAddShowing = canAdShow;
        loadOperation = SceneManager.LoadSceneAsync(LoadSceneName);
        isLoading = isPlay;
        if (LoadSceneName == "Gameplay") IntegrationManager.Instance.HideBanner();
        else IntegrationManager.Instance.ShowBanner();
    }

}
