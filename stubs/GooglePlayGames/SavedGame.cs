// Stand-in for the Google Play Games saved games (GooglePlayGames.BasicApi.SavedGame): each saved
// game is a folder SavedGames/<name> in the data folder holding "data" (the bytes) and
// "metadata.json". A commit from a game opened before the last commit (another device, or an
// overlapping open) is kept beside it in "unmerged" as a conflict: the next open hands both to
// the conflict callback (automatic resolution takes the unmerged one) and completes only once
// the resolver has chosen. An open answers on the next frame, as the plugin does (SocialMN sets
// the bytes to save and the loading screen after calling it); reads and commits answer at once.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, AuthenticationError = -3, BadInputError = -4 }

    public enum DataSource { ReadCacheOrNetwork }

    public enum ConflictResolutionStrategy { UseUnmerged }

    public interface ISavedGameMetadata
    {
        DateTime LastModifiedTimestamp { get; }
    }

    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);

    public class SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            string m_Description;
            TimeSpan? m_PlayedTime;

            public Builder WithUpdatedDescription(string description) { m_Description = description; return this; }
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { m_PlayedTime = newPlayedTime; return this; }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = m_Description, UpdatedPlayedTime = m_PlayedTime };
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict,
            ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    class SavedGameMetadata : ISavedGameMetadata
    {
        [JsonIgnore] public bool IsOpen { get; set; }
        public string Filename { get; set; }
        public string Description { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        public DateTime LastModifiedTimestamp { get; set; }
    }

    class SavedGameClient : ISavedGameClient
    {
        static readonly Regex ValidName = new Regex(@"^[a-zA-Z0-9\-._~]{1,100}$");
        readonly ILocalUser m_User;

        internal SavedGameClient(ILocalUser user) { m_User = user; }

        static string Folder(string filename) { return Path.Combine(Application.persistentDataPath, "SavedGames", filename); }

        static string Unmerged(string filename) { return Path.Combine(Folder(filename), "unmerged"); }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            Open(filename, (resolver, original, originalData, unmerged, unmergedData) => resolver.ChooseMetadata(unmerged), false, callback);
        }

        public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict,
            ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            Open(filename, conflictCallback, prefetchDataOnConflict, completedCallback);
        }

        /// <summary>A game never written opens as valid metadata with no data.</summary>
        void Open(string filename, ConflictCallback conflict, bool prefetch, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            Engine.NextFrame(() => OpenNow(filename, conflict, prefetch, callback));
        }

        static SavedGameMetadata Metadata(string folder, string filename)
        {
            string file = Path.Combine(folder, "metadata.json");
            return File.Exists(file)
                ? JsonSerializer.Deserialize<SavedGameMetadata>(File.ReadAllText(file))
                : new SavedGameMetadata { Filename = filename, Description = "", LastModifiedTimestamp = DateTime.UnixEpoch };
        }

        static byte[] Data(string folder)
        {
            string file = Path.Combine(folder, "data");
            return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        }

        void OpenNow(string filename, ConflictCallback conflict, bool prefetch, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (filename == null || !ValidName.IsMatch(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            if (!m_User.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            SavedGameMetadata game = Metadata(Folder(filename), filename);
            string unmerged = Unmerged(filename);
            if (Directory.Exists(unmerged))
            {
                SavedGameMetadata theirs = Metadata(unmerged, filename);
                var resolver = new Resolver(chosen =>
                {
                    if (chosen == theirs) foreach (string f in new[] { "data", "metadata.json" }) File.Copy(Path.Combine(unmerged, f), Path.Combine(Folder(filename), f), true);
                    Directory.Delete(unmerged, true);
                    OpenNow(filename, conflict, prefetch, callback);
                });
                conflict(resolver, game, prefetch ? Data(Folder(filename)) : null, theirs, prefetch ? Data(unmerged) : null);
                return;
            }
            game.IsOpen = true;
            callback(SavedGameRequestStatus.Success, game);
        }

        class Resolver : IConflictResolver
        {
            readonly Action<ISavedGameMetadata> m_Choose;

            internal Resolver(Action<ISavedGameMetadata> choose) { m_Choose = choose; }

            public void ChooseMetadata(ISavedGameMetadata chosenMetadata) { m_Choose(chosenMetadata); }
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!m_User.authenticated) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
            var game = metadata as SavedGameMetadata;
            if (game == null || !game.IsOpen) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
            completedCallback(SavedGameRequestStatus.Success, Data(Folder(game.Filename)));
        }

        /// <summary>Writes the bytes and the metadata; the opened metadata is used up (closed).</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var game = metadata as SavedGameMetadata;
            if (!m_User.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (game == null || !game.IsOpen || updatedBinaryData == null) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            game.IsOpen = false;
            string folder = Folder(game.Filename);
            if (Metadata(folder, game.Filename).LastModifiedTimestamp != game.LastModifiedTimestamp) folder = Unmerged(game.Filename);
            var saved = new SavedGameMetadata
            {
                Filename = game.Filename,
                Description = updateForMetadata.UpdatedDescription ?? game.Description,
                TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? game.TotalTimePlayed,
                LastModifiedTimestamp = DateTime.UtcNow
            };
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "data"), updatedBinaryData);
            File.WriteAllText(Path.Combine(folder, "metadata.json"), JsonSerializer.Serialize(saved));
            Debug.Log("PlayGamesPlatform: saved game " + game.Filename + " written (" + updatedBinaryData.Length + " bytes)");
            callback(SavedGameRequestStatus.Success, saved);
        }
    }
}
