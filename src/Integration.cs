/*
 * Debug panel that loads saved data, initializes the purchase, ads and social managers, and wires
 * test buttons to their calls. A coin input field shows the loaded coin count and writes edits
 * back through SaveData.
 */
using UnityEngine;
using UnityEngine.UI;
using GaldaBex.MVC;
using System;
using eDriven.Core.Events;

public class Integration : MonoBehaviour {
    public DataManager dataManager;
    public IAPManager iapManager;
    public ADSManager adsManager;
    public SocialManager socialManager;
    public ShareManager shareManager;
    public NotificationManager notificationManager;

    // Facebook integration
    public Button FBLoginButton;
    public Button FBLogoutButton;
    public Button FBShareButton;

    // ADS integration
    public Button interstitialsButton;
    public Button rewardButton;

    // Social integration
    public Button showAchieveButton;
    public Button unlockAchieveButton;
    public Button showLeaderButton;
    public Button reportHiscoreButton;

    public Button loadButton;
    public Button saveButton;

    public Button shareButton;
    public Button alertButton;
    public Button buyDiamondsButton;
    public Button buyNoADSButton;

    /// <summary>
    /// The coin field is filled when player data loads and parsed back when editing ends.
    /// </summary>
    public InputField coinInputField;
    public InputField diamondInputField;

    private void Awake()
    {
        // Registered in Awake so the listener is in place before Start calls LoadData.
        CommandManager.AddEventListener("OnPlayerDataLoaded", (eDriven.Core.Events.Event evt) =>
        {
            // Refreshes the field from playerData.coin each time the event fires, so a later load
            // overwrites any typed value.
            coinInputField.text = dataManager.playerData.coin.ToString();
        });
    }

    void Start () {
        Debug.Log("[SnapFit] App Started.");
        Application.targetFrameRate = 60;

        // Data loads first because the managers below are initialized from productDatas and
        // configurationData.
        dataManager.LoadData();
        iapManager.Initialize(dataManager.productDatas);
        adsManager.Initialize(dataManager.configurationData);
        socialManager.Initialize(dataManager.configurationData);

        loadButton.onClick.AddListener(() =>
        {
            // The callbacks are empty, so nothing follows the load or save completing.
            socialManager.LoadGame(dataManager.playerData, () => {});
        });

        saveButton.onClick.AddListener(() =>
        {
            socialManager.SaveGame(dataManager.playerData, () => {});
        });

        interstitialsButton.onClick.AddListener(() =>
		{
            adsManager.ShowInterstitial();
		});

        rewardButton.onClick.AddListener(() =>
        {
            adsManager.ShowRewardedVideo();
        });

        showAchieveButton.onClick.AddListener(() =>
        {
            socialManager.ShowAchievements();
        });

        unlockAchieveButton.onClick.AddListener(() =>
        {
            socialManager.UnlockAchievements();
        });

        showLeaderButton.onClick.AddListener(() =>
        {
            socialManager.ShowLeaderBoard();
        });

        reportHiscoreButton.onClick.AddListener(() =>
        {
            socialManager.ReportBestscore(0);
        });

        shareButton.onClick.AddListener(() =>
        {
        });

        alertButton.onClick.AddListener(() =>
        {
        });

        buyDiamondsButton.onClick.AddListener(() =>
        {
        });

        buyNoADSButton.onClick.AddListener(() =>
        {
            // Looks up the NO_ADS product by its type and starts that purchase.
            iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS));
        });

        coinInputField.onEndEdit.AddListener((string result) =>
        {
            // The text must parse as a 32-bit integer. Convert.ToInt32 throws on empty or
            // non-numeric input, and in that case SaveData does not run.
            dataManager.playerData.coin = Convert.ToInt32(result);
            dataManager.SaveData();
        });

        diamondInputField.onEndEdit.AddListener((string result) =>
        {
            dataManager.SaveData();
        });
    }
}
