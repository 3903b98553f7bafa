/*
 * Performs launch start-up: logs screen and language info, caps the frame rate at 60, loads saved
 * data, initializes purchase, ads and social services from the loaded configuration, and updates
 * play dates before saving. Execute only starts ExecuteCoroutine. If a Loader exists, its progress
 * runs from 0.8 to 1 over three seconds and it fades out before the coroutine continues, and
 * without one the closing events fire at once. The coroutine ends by dispatching quality, theme
 * and title events in that order.
 */
using System.Collections;
using DG.Tweening;
using eDriven.Core.Events;
using GaldaBex.MVC;
using UnityEngine;
using Event = eDriven.Core.Events.Event;

public class OnGameLaunched : Command
{
    public GameController gameController;

    public DataManager dataManager;

    public IAPManager iapManager;

    public SocialManager socialManager;

    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        LogSystemInfo();

        Application.targetFrameRate = 60;

        // Default theme set before loading, while the theme applied at the end comes from the
        // saved currentThemeIndex in the OnThemeChanged event.
        gameController.CurrentTheme = this.dataManager.themeDatas[0];

        // Must run before the service calls below, which read the loaded configuration and product
        // data.
        dataManager.LoadData();

        Tenjin.getInstance(this.dataManager.configurationData.tenjinApiKey)
            .Connect();

        iapManager.Initialize(dataManager.productDatas);

        adsManager.Initialize(this.dataManager.configurationData);

        socialManager.Initialize(this.dataManager.configurationData);

        Loader loader = FindObjectOfType<Loader>();

        if (this.dataManager.configurationData.validateCertificate)
        {
            gameController.dynamicScript.ValidateCertificate();
        }

        // Recorded only on the first launch, when the saved value is still an empty string.
        if (this.dataManager.playerData.firstPlayDate == string.Empty)
        {
            this.dataManager.playerData.firstPlayDate = UnbiasedTime.Instance
                .Now()
                .ToString();
        }

        float elapsedTime = (float) (UnbiasedTime.Instance.Now() -
                                     this.dataManager.playerData.lastPlayDate
                                         .ToDateTime())
            .TotalHours;
        Debug.Log(
            "[GameController] elapsed time since last session : " + elapsedTime
        );

        // Whole days since the last session: 50 hours gives floor(2.08) = 2.
        int elaspedDay = Mathf.Floor(elapsedTime / 24).ToInt();
        Debug.Log(
            "[GameController] elasped day since last session : " + elaspedDay
        );

        // Overwritten only after the elapsed time is measured, then saved together with
        // firstPlayDate.
        this.dataManager.playerData.lastPlayDate = UnbiasedTime.Instance.Now()
            .ToString();

        this.dataManager.SaveData();

        if (loader != null)
        {
            DOTween.Kill(loader);
            loader.progress = 0.8f;
            DOTween.To(() => loader.progress, x => loader.progress = x, 1f, 3f)
                .SetEase(
                    Ease.Linear
                );
            yield return new WaitForSeconds(3);
            loader.FadeOut();
            yield return new WaitForSeconds(1);
        }

        CommandManager.DispatchEvent(new Event("OnQualityChanged"));
        CommandManager.DispatchEvent(
            new GamePlayEvent(
                "OnThemeChanged",
                this.dataManager.themeDatas[
                    this.dataManager.playerData.currentThemeIndex]
            )
        );
        CommandManager.DispatchEvent(new GamePlayEvent("DoStartTitle"));
    }

    public void LogSystemInfo()
    {
        Debug.Log(
            "[SystemInfo] Language : " + Application.systemLanguage
        );
        Debug.Log(
            "[SystemInfo] Screen Resolution : " + Screen.width + " x " +
            Screen.height
        );
    }
}
