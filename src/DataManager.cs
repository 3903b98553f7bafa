using System;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using GaldaBex.MVC;

public class DataManager : MonoBehaviour
{
    public const string DO_PLAYER_DATA_RESET    = "DoPlayerDataReset";
    public const string ON_PLAYER_DATA_LOADED   = "OnPlayerDataLoaded";
    public const string ON_PLAYER_DATA_SAVED    = "OnPlayerDataSaved";

    public ConfigurationData configurationData;
    public GamePlayData normalGamePlayData;
    public GamePlayData[] challengeDatas;
    public BlockFormatData blockFormatData;
    public PlayerData playerData;
    public QualityData bestQualityData;
    public QualityData mediumQualityData;
    public QualityData lowQualityData;
    public QualityData lowerQualityData;
    public QualityData lowestQualityData;
    public GameTextData gameTextData;
    public BlockSetData[] blockSetDatas;
    public ProductData[] productDatas;
    public ThemeData[] themeDatas;

    [NonSerialized]
    public GamePlayData gamePlayData;

    [NonSerialized]
    public int currentBlockSetIndex;

    [NonSerialized]
    public int currentBlockIndex;

    // Use this for initialization
    private void Awake()
    {
        // Play starts with normal-mode settings.
        gamePlayData = normalGamePlayData;

        // Set to -1 so the first MoveNextBlockSetData call selects set 0; reading
        // CurrentBlockSetData before that would index out of range.
        currentBlockSetIndex = -1;

        foreach (ThemeData themeData in themeDatas)
        {
            themeData.Initialize();
        }
    }

    /// <summary>
    /// If no save exists, or parsing fails, the serialized default playerData stays in use; the
    /// error is only logged.
    /// </summary>
    public void LoadData()
    {
        if (ObscuredPrefs.HasKey("PlayerData"))
        {
            try
            {
                UnityEngine.Debug.Log("[Data Manager] Loading Player Data");
                playerData = JsonUtility.FromJson<PlayerData>(ObscuredPrefs.GetString("PlayerData"));
                UnityEngine.Debug.Log("[Data Manager] Player Data Loaded.");
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("[Data Manager] Player Data Load Failed ," + e);
            }
        }

        // Ads are always switched off after load, whatever was stored.
        playerData.noads = true;

        CommandManager.DispatchEvent(new GamePlayEvent(ON_PLAYER_DATA_LOADED));
    }

    /// <summary>
    /// The whole player record is rewritten as one JSON string under a single obscured key.
    /// </summary>
    public void SaveData()
    {
        UnityEngine.Debug.Log("[Data Manager] Saving Player Data.");
        string playerDataJson = JsonUtility.ToJson(playerData);
        ObscuredPrefs.SetString("PlayerData", playerDataJson);
        UnityEngine.Debug.Log("[Data Manager] Player Data Saved.");
        CommandManager.DispatchEvent(new GamePlayEvent(ON_PLAYER_DATA_SAVED));
    }   

    public void ResetBlockSetData()
    {
        currentBlockIndex = 0;

        foreach (BlockSetData blockSetData in blockSetDatas)
        {
            blockSetData.Reset();
        }
    }

    /// <summary>
    /// Aspect ratio cut to four characters, e.g. 1080/1920 = 0.5625 gives "0.56", and 16/9 gives
    /// "1.77" (truncated, not rounded).
    /// </summary>
    public static string ScreenRatio
    {
        get
        {
            float ratio = (float)Screen.width / (float)Screen.height;
            string ratioString = ratio.ToString("F6");
            ratioString = ratioString.Substring(0, 4);
            return ratioString;
        }
    }

    public QualityData CurrentQualityData
    {
        get
        {
            if (playerData.quality == GameQuality.Best)
            {
                return bestQualityData;
            }

            if (playerData.quality == GameQuality.Medium)
            {
                return mediumQualityData;
            }

            if (playerData.quality == GameQuality.Low)
            {
                return lowQualityData;
            }

            if (playerData.quality == GameQuality.Lower)
            {
                return lowerQualityData;
            }

            if (playerData.quality == GameQuality.Lowest)
            {
                return lowestQualityData;
            }
            // Unknown quality values fall back to the best quality settings.
            return bestQualityData;
        }
    }

    public BlockSetData CurrentBlockSetData
    {
        get
        {
            return blockSetDatas[currentBlockSetIndex];
        }
    }

    /// <summary>
    /// Wraps to the first set after the last one.
    /// </summary>
    public BlockSetData NextBlockSetData
    {
        get
        {
            int nextBlockSetIndex = currentBlockSetIndex;
            nextBlockSetIndex++;
            if (nextBlockSetIndex == blockSetDatas.Length)
            {
                nextBlockSetIndex = 0;
            }

            return blockSetDatas[nextBlockSetIndex];
        }
    }

    public Block GetInitialBlock()
    {
        return CurrentBlockSetData.GetInitialBlock();
    }

    public Block GetBlock()
    {
        Block block;

        // At index 80 the block comes from the next set, presumably so the transition block
        // matches the coming set.
        if (currentBlockIndex == 80)
        {                        
            block = NextBlockSetData.GetBlock(currentBlockIndex);            
        }
        else
        {
            block = CurrentBlockSetData.GetBlock(currentBlockIndex);
        }

        currentBlockIndex++;
        // Once the index reaches the current set's prefab count, it restarts at 1 (index 0 is the
        // initial block) and moves to the next set.
        if(currentBlockIndex == CurrentBlockSetData.blockSetPrefabs.Length)
        {
            currentBlockIndex = 1;
            MoveNextBlockSetData();
        }

        return block;
    }

    public void MoveNextBlockSetData()
    {
        currentBlockSetIndex++;
        if (currentBlockSetIndex == blockSetDatas.Length)
        {
            currentBlockSetIndex = 0;
            // Only the first set is reset on wraparound; the others keep their state until
            // ResetBlockSetData.
            CurrentBlockSetData.Reset();
        }
    }

    /// <summary>
    /// Returns the first theme marked Challenge, or 0 if there is none, which can't be told apart
    /// from a challenge theme at index 0.
    /// </summary>
    public int ChallengeThemeIndex
    {
        get
        {
            for (int i = 0; i < themeDatas.Length; ++i)
            {
                if (themeDatas[i].purchaseType == PurchaseType.Challenge)
                {
                    return i;
                }
            }

            return 0;
        }
    }

    public ProductData GetProductDataByType(ProductDataType productDataType)
    {
        foreach (ProductData productData in productDatas)
        {
            if (productDataType == productData.productDataType)
            {
                return productData;
            }
        }

        // Returns null when no product has the requested type; callers must check.
        return null;
    }
}
