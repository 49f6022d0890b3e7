/*
 * A test screen for the ad plugin. OnGUI draws a smoothed FPS counter, two columns of buttons that
 * each call one AdsPlugin action for banners, rectangle ads, rewarded videos or interstitials, and
 * a label showing the text last passed to OutputMessage. While the component is enabled, it
 * listens for the rewarded-video completion event and only logs it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    /// <summary>
    /// Smoothed frame time in seconds. It starts at 0 and is updated in Update.
    /// </summary>
    float deltaTime;
    /// <summary>
    /// It is static, so any code can set the message without a reference to this component. There
    /// is no getter, and only OnGUI reads the field.
    /// </summary>
    static string outputMessage = string.Empty;

    public void CompleteReward() 
    {
        Debug.Log("Complete Reward");
    }

    void OnEnable() 
    {
        // Subscribing here and unsubscribing in OnDisable go in pairs, so a disabled object leaves
        // no handler in the plugin's event and re-enabling does not stack a second one.
        AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;
    }

    void OnDisable() 
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
    }

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    public void Start()
    {
    }

    public void Update()
    {
        // A moving average that gives each new frame 10% weight: from 0.020 with a 0.030 s frame,
        // it becomes 0.021. Since it starts at 0, the first reading is a tenth of one frame, so
        // the counter shows about ten times the real rate at first and settles over a few dozen
        // frames.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

    }

    /// <summary>
    /// OnGUI can run several times per frame for layout and input events. GUI.Button returns true
    /// only on the click event, so each action fires once per click.
    /// </summary>
    public void OnGUI()
    {

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        style.alignment = TextAnchor.LowerRight;
        // Text size follows the screen: on a 1000 x 2000 screen the FPS font is 120 and the button
        // font is 35.
        style.fontSize = (int)(Screen.height * 0.06);
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float fps = 1.0f / deltaTime;
        // The "0." format rounds to a whole number, so 59.7 shows as 60 fps.
        string text = string.Format("{0:0.} fps", fps);
        GUI.Label(rect, text, style);

        GUI.skin.button.fontSize = (int)(0.035f * Screen.width);

        // Layout is in screen fractions. Buttons are 35% wide and 5% high, and column one starts
        // at 10% and column two at 55% of the width. Rows step down by 7.5% of the height from 5%.
        // On 1000 x 2000 this gives 350 x 100 buttons at x 100 and 550, with rows at y 100, 250,
        // 400 and so on.
        float buttonWidth = 0.35f * Screen.width;
        float buttonHeight = 0.05f * Screen.height;
        float columnOnePosition = 0.1f * Screen.width;
        float columnTwoPosition = 0.55f * Screen.width;

        Rect requestBanner = new Rect(columnOnePosition, 0.05f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(requestBanner, "Request\nBanner"))
        {
            AdsPlugin.Instance.requestBannerAd();
        }

        Rect hideBanner = new Rect(columnOnePosition, 0.125f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(hideBanner, "Hide\nBanner"))
        {
            AdsPlugin.Instance.hideBannerAd();
        }

        Rect showBanner = new Rect(columnOnePosition, 0.2f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(showBanner, "Show\nBanner"))
        {
            AdsPlugin.Instance.showBannerAd();
        }

        Rect destroyBanner = new Rect(columnOnePosition, 0.275f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(destroyBanner, "Destroy\nBanner"))
        {
            AdsPlugin.Instance.destroyBannerAd();
        }

        Rect requestRectangleAd = new Rect(columnOnePosition, 0.35f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(requestRectangleAd, "Request\nRectangleAd"))
        {
			// This request takes a fixed bottom-right position, while the other requests take ad
			// unit ids from MediationSettings.
			AdsPlugin.Instance.requestRectangleAd(AdPosition.BottomRight);
        }

        Rect showRectangleAd = new Rect(columnOnePosition, 0.425f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(showRectangleAd, "Show\nRectangleAd"))
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.rectangleAdUnitId);
        }

        Rect hideRectangleAd = new Rect(columnOnePosition, 0.5f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(hideRectangleAd, "Hide\nRectangeleAd"))
        {
			AdsPlugin.Instance.hideRectangleAd();
        }

        Rect destroyTenjinRectangleAd = new Rect(columnOnePosition, 0.575f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(destroyTenjinRectangleAd, "Destroy\nRectangeleAd"))
        {
			AdsPlugin.Instance.destroyRectangleAd();
        }

        Rect requestRewardedVideo = new Rect(columnTwoPosition, 0.05f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(requestRewardedVideo, "Request\nRewarded Video"))
        {
            AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
        }

        Rect showRewardedVideo = new Rect(columnTwoPosition, 0.125f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(showRewardedVideo, "Show\nRewarded Video"))
        {
            AdsPlugin.Instance.showRewardedVideo();
        }

        Rect requestInterstitial = new Rect(columnTwoPosition, 0.2f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(requestInterstitial, "Request\nInterstitial"))
        {
            AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }

        Rect showInterstitial = new Rect(columnTwoPosition, 0.275f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(showInterstitial, "Show\nInterstitial"))
        {
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }

        Rect destroyInterstitial = new Rect(columnTwoPosition, 0.35f * Screen.height,
            buttonWidth, buttonHeight);
        if (GUI.Button(destroyInterstitial, "Destroy\nInterstitial"))
        {
            AdsPlugin.Instance.destroyInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }

        // Sits near the bottom of column two and shows the static message, which starts empty.
        Rect outputLabelRect = new Rect(columnTwoPosition, 0.925f * Screen.height, buttonWidth, 0.05f * Screen.height);
        GUI.Label(outputLabelRect, outputMessage);
    }
}
