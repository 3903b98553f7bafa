using UnityEngine;
using GaldaBex.MVC;
using eDriven.Core.Events;
using GameAnalyticsSDK;
using UnityEngine.UI;

/// <summary>
/// Holds references to the controllers; Awake does nothing yet.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public GameController gameController;
    public DataManager dataManager;    

    private void Awake()
    {
    }
}
