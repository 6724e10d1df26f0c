// Stand-in for the iOS native plugin's cloud saves (ISN_GameSaves and its GK_ result types): a
// small working replacement of the cloud service. Saved games are files kept by name in a folder of
// their own (persistentDataPath/iCloud), apart from the local save; answers come on a later frame,
// as from the network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ISN_GameSaves : MonoBehaviour
{
    static ISN_GameSaves _instance;

    public static event Action<GK_FetchResult> ActionSavesFetched;
    public static event Action<GK_SaveResult> ActionGameSaved;

    public static ISN_GameSaves Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("ISN_GameSaves");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<ISN_GameSaves>();
            }
            return _instance;
        }
    }

    internal static string Folder => Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "iCloud")).FullName;

    internal void Later(Action answer) => StartCoroutine(Answer(answer));

    static IEnumerator Answer(Action answer)
    {
        yield return null;
        answer();
    }

    public void FetchSavedGames()
    {
        Later(() =>
        {
            var result = new GK_FetchResult();
            foreach (var file in Directory.GetFiles(Folder))
                result.SavedGames.Add(new GK_SavedGame { Name = Path.GetFileName(file) });
            ActionSavesFetched?.Invoke(result);
        });
    }

    public void SaveGame(byte[] data, string name)
    {
        File.WriteAllBytes(Path.Combine(Folder, name), data);
        Later(() => ActionGameSaved?.Invoke(new GK_SaveResult { IsSucceeded = true }));
    }

    void OnDestroy()
    {
        // The run is over: nobody waits for an answer any more.
        ActionSavesFetched = null;
        ActionGameSaved = null;
    }
}

public class GK_FetchResult
{
    public List<GK_SavedGame> SavedGames { get; } = new List<GK_SavedGame>();
}

public class GK_SavedGame
{
    public event Action<GK_SaveDataLoaded> ActionDataLoaded;

    public string Name { get; internal set; }
    public byte[] Data { get; private set; }

    public void LoadData()
    {
        ISN_GameSaves.Instance.Later(() =>
        {
            Data = File.ReadAllBytes(Path.Combine(ISN_GameSaves.Folder, Name));
            ActionDataLoaded?.Invoke(new GK_SaveDataLoaded { SavedGame = this });
        });
    }
}

public class GK_SaveDataLoaded
{
    public GK_SavedGame SavedGame { get; internal set; }
}

public class GK_SaveResult
{
    public bool IsSucceeded { get; internal set; }
}
