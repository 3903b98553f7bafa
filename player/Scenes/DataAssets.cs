using System;
using System.IO;
using UnityEngine;

// The plain-value data assets of the main scene, read from the JSON files in the output's Data folder.
public static class DataAssets
{
	public static string Read(string file)
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));
	}

	public static T Load<T>(string file) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = Path.GetFileNameWithoutExtension(file);
		JsonUtility.FromJsonOverwrite(Read(file), asset);
		return asset;
	}

	// The DataManager object with every data asset (after Prefabs.Build, which makes the block sets and themes).
	public static DataManager AddDataManager()
	{
		DataManager dataManager = SceneKit.Add<DataManager>("DataManager", null);
		Fill(dataManager);
		dataManager.blockSetDatas = Prefabs.BlockSets;
		dataManager.themeDatas = Prefabs.Themes;
		return dataManager;
	}

	// Links every plain-value asset to the DataManager; themes and block sets come from Prefabs.
	public static void Fill(DataManager dataManager)
	{
		dataManager.configurationData = Load<ConfigurationData>("Configuration.json");
		dataManager.normalGamePlayData = Load<GamePlayData>("GamePlayNormal.json");
		dataManager.challengeDatas = new GamePlayData[10];
		for (int i = 0; i < dataManager.challengeDatas.Length; i++)
		{
			dataManager.challengeDatas[i] = Load<GamePlayData>("GamePlayChallenge" + i + ".json");
		}
		dataManager.blockFormatData = Load<BlockFormatData>("BlockFormat.json");
		dataManager.playerData = new PlayerData();
		JsonUtility.FromJsonOverwrite(Read("PlayerData.json"), dataManager.playerData);
		dataManager.bestQualityData = Load<QualityData>("QualityBest.json");
		dataManager.mediumQualityData = Load<QualityData>("QualityMedium.json");
		dataManager.lowQualityData = Load<QualityData>("QualityLow.json");
		dataManager.lowerQualityData = Load<QualityData>("QualityLower.json");
		dataManager.lowestQualityData = Load<QualityData>("QualityLowest.json");
		dataManager.gameTextData = Load<GameTextData>("GameText.json");
		dataManager.productDatas = new ProductData[]
		{
			Load<ProductData>("ProductNoAds.json"),
			Load<ProductData>("ProductNoAdsSale.json")
		};
	}
}
