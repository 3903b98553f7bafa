// Stand-in for Google Play Games' saved games (BasicApi.SavedGame): opens always succeed; committed bytes live in savedgames/<name>.bin under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy
	{
		UseOriginal
	}

	public enum SavedGameRequestStatus
	{
		Success
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }
		public bool IsDescriptionUpdated { get { return UpdatedDescription != null; } }

		public class Builder
		{
			string description;

			public Builder WithUpdatedDescription(string newDescription)
			{
				description = newDescription;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate { UpdatedDescription = description };
			}
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	class LocalSavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
		public string Description { get; set; }
	}

	class LocalSavedGameClient : ISavedGameClient
	{
		static string PathOf(string filename)
		{
			string folder = Path.Combine(Application.persistentDataPath, "savedgames");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, filename + ".bin");
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			EngineHost.Print("[gpgs] open " + filename);
			// Every open succeeds at once, whatever the sign-in state. The real client answers
			// later and can report errors such as a timeout or failed authentication.
			callback(SavedGameRequestStatus.Success, new LocalSavedGameMetadata { Filename = filename, Description = string.Empty });
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			string path = PathOf(metadata.Filename);
			byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
			EngineHost.Print("[gpgs] read " + metadata.Filename + " " + data.Length + " bytes");
			completedCallback(SavedGameRequestStatus.Success, data);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			File.WriteAllBytes(PathOf(metadata.Filename), updatedBinaryData);
			EngineHost.Print("[gpgs] commit " + metadata.Filename + " " + updatedBinaryData.Length + " bytes");
			LocalSavedGameMetadata updated = new LocalSavedGameMetadata { Filename = metadata.Filename, Description = updateForMetadata.IsDescriptionUpdated ? updateForMetadata.UpdatedDescription : metadata.Description };
			callback(SavedGameRequestStatus.Success, updated);
		}
	}
}
