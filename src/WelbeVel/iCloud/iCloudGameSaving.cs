/*
 * Holds key-value game data as typed byte arrays, each with a save time, mirrors it to a local
 * file and syncs it with one cloud save named GameSaveData through ISN_GameSaves. Writes land in
 * localdata. SaveData writes the file, merges localdata into remoteData by newest save time and
 * uploads the result, while a completed fetch merges remoteData into localdata. A save requested
 * before any fetch has answered is deferred through loadAndSave until the fetch callback sets
 * dataLoaded. Reads look only at localdata and fall back to a default on a missing key or a type
 * mismatch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;



namespace WelbeVel.iCloud
{

    public class iCloudGameSaving : Singleton<iCloudGameSaving>

    {
        public const string saveFileName = "GameSaveData.sav";
        /// <summary>
        /// OnLoadedDataCompleted is a one-shot hook cleared after it fires, while OnFaildLoadedData
        /// keeps its subscribers.
        /// </summary>
        public static System.Action OnLoadedDataCompleted;
        public static System.Action OnFaildLoadedData;
        public static System.Action<bool> OnGameSaved;

        protected Dictionary<string, DataInfo> localdata = new Dictionary<string, DataInfo>();
        protected Dictionary<string, DataInfo> remoteData = new Dictionary<string, DataInfo>();

        /// <summary>
        /// dataLoaded becomes true once a fetch has answered, whether or not data was found;
        /// loadAndSave marks a save waiting for that answer.
        /// </summary>
        protected bool dataLoaded;
        protected bool loadAndSave;

        [Serializable]
        protected class DataInfo
        {
            public DataType DataType;
            /// <summary>
            /// saveTime holds DateTime.Now.ToFileTime() from the last write and decides which copy
            /// wins in MergeDictionary.
            /// </summary>
            public long saveTime;

            public byte[] value;
        }

        protected enum DataType
        {
            ByteArray,
            Object,
            Float,
            Int,
            String
        }

        /// <summary>
        /// Lets only the save's own types, and this game's, be read back; any other type named in the bytes is refused.
        /// </summary>
        protected class SaveDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // Comparer types from the core library are let through because a serialized
                // Dictionary stores its key comparer.
                if (type != null && (type.Assembly == typeof(DataInfo).Assembly || type == typeof(Dictionary<string, DataInfo>)
                    || type == typeof(KeyValuePair<string, DataInfo>)
                    || (type.Assembly == typeof(string).Assembly && typeof(IEqualityComparer<string>).IsAssignableFrom(type))))
                {
                    return type;
                }
                throw new SerializationException("Not a save data type: " + typeName);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // The file is read before the fetch starts, so local values are available at once and
            // the fetch result merges onto them.
            LoadGameDataFromFile();
            LoadData();
        }

        protected static void MergeDictionary(Dictionary<string, DataInfo> from, ref Dictionary<string, DataInfo> to)
        {
            // A key present in both dictionaries keeps the entry with the larger saveTime, and to
            // keeps its own entry on a tie or when either entry is null. Keys only in from are
            // added, and to is replaced by a new dictionary holding the same DataInfo objects.
            // Example: to has gold at time 100, from has gold at 200 and star at 50, so the result
            // holds from's gold and star.
            var copyFrom = new Dictionary<string, DataInfo>(from);
            var copyTo = new Dictionary<string, DataInfo>(to);
            foreach (var pair in to)
            {
                if (from.ContainsKey(pair.Key))
                {
                    var fromDataInfo = copyFrom[pair.Key];
                    var toDataInfo = copyTo[pair.Key];
                    if (fromDataInfo != null && toDataInfo != null && fromDataInfo.saveTime > toDataInfo.saveTime)
                    {
                        copyTo[pair.Key] = fromDataInfo;
                    }

                    copyFrom.Remove(pair.Key);
                }
            }

            foreach (var pair in copyFrom)
            {
                copyTo.Add(pair.Key, pair.Value);
            }

            to = copyTo;
        }

        public static void LoadData()
        {
            // Each call adds the handler again, and the handler removes one subscription when the
            // fetch answers.
            ISN_GameSaves.ActionSavesFetched += instance.OnCloudDataReceivedAction;
            ISN_GameSaves.Instance.FetchSavedGames();
        }

        protected void OnCloudDataReceivedAction(GK_FetchResult data)
        {
            ISN_GameSaves.ActionSavesFetched -= instance.OnCloudDataReceivedAction;
            // Having no saves at all counts as a failed load, but the data is still marked loaded
            // so that a waiting save can go ahead and upload.
            if (data.SavedGames.Count==0)
            {
                if(OnFaildLoadedData!=null)
                {
                    OnFaildLoadedData();
                }
                dataLoaded = true;
                if (loadAndSave)
                {
                    loadAndSave = false;
                    SaveData();
                }
                return;
            }
            // Only the save named GameSaveData is used; any other save is ignored.
            GK_SavedGame savedGame = data.SavedGames.Find(a => a.Name == "GameSaveData");
            if (savedGame != null)
            {
                savedGame.ActionDataLoaded += SaveDataLoaded;
                savedGame.LoadData();
            }
            else
            {
                dataLoaded = true;
                if (OnFaildLoadedData != null)
                {
                    OnFaildLoadedData();
                }
                if (loadAndSave)
                {
                    loadAndSave = false;
                    SaveData();
                }
            }
        }

        protected void SaveDataLoaded(GK_SaveDataLoaded data)
        {
            // Bytes that cannot be read give null, and remoteData then falls back to the localdata
            // dictionary itself.
            remoteData = ByteArrayToObject<Dictionary<string, DataInfo>>(data.SavedGame.Data) ?? localdata ?? new Dictionary<string, DataInfo>();
            dataLoaded = true;
            // With a save waiting, SaveData merges local entries into the fetched ones and uploads
            // them; otherwise fetched entries newer than the local ones replace them in localdata.
            if (loadAndSave && dataLoaded)
            {
                loadAndSave = false;
                SaveData();
            }
            else
            {
                MergeDictionary(remoteData, ref localdata);
            }

            if (OnLoadedDataCompleted != null)
            {
                OnLoadedDataCompleted();
                OnLoadedDataCompleted = null;
            }
        }


        public static void SaveData()
        {
            // The local file is written on every call, before the cloud step and whether or not
            // that step runs.
            instance.SaveGameDataToFile();
            if (instance.dataLoaded)
            {
                MergeDictionary(instance.localdata, ref instance.remoteData);
                ISN_GameSaves.ActionGameSaved += instance.HandleActionGameSaved;
                ISN_GameSaves.Instance.SaveGame(ObjectToByteArray(instance.remoteData), "GameSaveData");
            }
            else
            {
                // The fetch callback sees loadAndSave and calls SaveData again after setting
                // dataLoaded.
                instance.loadAndSave = true;
                iCloudGameSaving.LoadData();
            }
        }

        public static void ClearSaveData()
        {
            instance.localdata.Clear();
            instance.remoteData.Clear();
            instance.SaveGameDataToFile();
            // The empty upload is sent without the saved-result handler, so OnGameSaved is not
            // raised for it.
            ISN_GameSaves.Instance.SaveGame(ObjectToByteArray(new Dictionary<string, DataInfo>()), "GameSaveData");
        }

        protected void HandleActionGameSaved(GK_SaveResult res)
        {
            // The handler removes itself, leaving one subscription per upload.
            ISN_GameSaves.ActionGameSaved -= instance.HandleActionGameSaved;
            if (OnGameSaved != null)
                OnGameSaved(res.IsSucceeded);
            if (res.IsSucceeded)
            {
                Debug.Log("================== Saved Succeeded ======================");
            }
            else
            {
                Debug.Log("================ Saved Not Succeeded ====================");
            }
        }

        public static void SetFloat(string key, float Value)
        {
            // Values are stored as BitConverter bytes in the platform's byte order, together with
            // a type tag that the getters check on read.
            SetData(key, BitConverter.GetBytes(Value), DataType.Float);
        }

        public static void SetInt(string key, int Value)
        {
            SetData(key, BitConverter.GetBytes(Value), DataType.Int);
        }

        public static void SetString(string key, string Value)
        {
            SetData(key, Encoding.UTF8.GetBytes(Value), DataType.String);
        }

        public static void SetObject(string key, System.Object Value)
        {
            SetData(key, ObjectToByteArray(Value), DataType.Object);
        }

        protected static void SetData(string key, byte[] Value, DataType DataType)
        {
            if (instance.localdata.ContainsKey(key))
            {
                var dv = instance.localdata[key];
                dv.DataType = DataType;
                // An existing entry is updated in place, so remoteData, which may share the same
                // DataInfo object after a merge, sees the change too.
                dv.saveTime = System.DateTime.Now.ToFileTime();
                dv.value = Value;
            }
            else
            {
                var dv = new DataInfo();
                dv.value = Value;
                dv.DataType = DataType;
                dv.saveTime = System.DateTime.Now.ToFileTime();
                instance.localdata.Add(key, dv);
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    var dv = instance.localdata[key];
                    if (dv.DataType == DataType.Float)
                    {
                        return BitConverter.ToSingle(dv.value, 0);
                    }
                }
                catch
                {
                    return defaultValue;
                }
            }
            return defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    var dv = instance.localdata[key];
                    // Example: a key last written with SetFloat makes GetInt return defaultValue;
                    // a byte array shorter than four bytes throws inside the try and also gives
                    // defaultValue.
                    if (dv.DataType == DataType.Int)
                    {
                        return BitConverter.ToInt32(dv.value, 0);
                    }
                }
                catch
                {
                    return defaultValue;
                }
            }
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    var dv = instance.localdata[key];
                    if (dv.DataType == DataType.String)
                    {
                        return Encoding.UTF8.GetString(dv.value);
                    }

                }
                catch
                {
                    return defaultValue;
                }
            }
            return defaultValue;
        }

        public static bool ContainsKey(string key)
        {
            // Only presence is checked, whatever the stored type.
            if (instance.localdata != null)
                return instance.localdata.ContainsKey(key);
            return false;
        }

        public static byte[] GetByteArray(string key)
        {
            if (instance.localdata.ContainsKey(key))
            {

                // Returns the raw bytes for any type tag, or null when the key is absent.
                return instance.localdata[key].value;
            }
            return null;
        }

        public static T GetObject<T>(string key) where T : class
        {
            // The cast throws InvalidCastException when the stored object is not a T; null passes
            // through.
            return (T)GetObject(key);
        }

        public static System.Object GetObject(string key)
        {
            if (instance.localdata.ContainsKey(key))
            {
                try
                {
                    var dv = instance.localdata[key];
                    if (dv.DataType == DataType.Object)
                    {
                        return ByteArrayToObject(dv.value);
                    }

                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        public static byte[] ObjectToByteArray(System.Object obj)
        {
            // A null object gives null bytes, which ByteArrayToObject later turns back into null
            // through its catch.
            if (obj == null)
                return null;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, obj);

            return ms.ToArray();
        }

        public static T ByteArrayToObject<T>(byte[] arrBytes) where T : class
        {
            return (T)ByteArrayToObject(arrBytes);
        }

        public static System.Object ByteArrayToObject(byte[] arrBytes)
        {
            try
            {
                MemoryStream memStream = new MemoryStream();
                BinaryFormatter binForm = new BinaryFormatter();
                // Any failure, including a type the binder refuses or null input, comes back as
                // null rather than as an exception.
                binForm.Binder = new SaveDataBinder();
                memStream.Write(arrBytes, 0, arrBytes.Length);
                memStream.Seek(0, SeekOrigin.Begin);
                return binForm.Deserialize(memStream);
            }
            catch
            {
                return null;
            }
        }




        public void LoadGameDataFromFile()
        {
            // A missing or unreadable file leaves localdata as it was; the exception is swallowed.
            if (File.Exists(Application.persistentDataPath + "/" + saveFileName))
            {
                try
                {
                    using (FileStream file = File.Open(Application.persistentDataPath + "/" + saveFileName, FileMode.Open))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new SaveDataBinder();
                        this.localdata = (Dictionary<string, DataInfo>)bf.Deserialize(file) ?? localdata ?? new Dictionary<string, DataInfo>();
                        file.Close();
                    }
                }
                catch
                {
                }
            }
        }

        public void SaveGameDataToFile()
        {
            // File.Create replaces any existing file, so only the current localdata is kept;
            // remoteData is not written here.
            using (FileStream file = File.Create(Application.persistentDataPath + "/" + saveFileName))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(file, this.localdata);
                file.Close();
            }
        }
    }

}
