using System.IO;
using UnityEngine;
using LitJson;

public class SavableSingleton<T> where T : SavableSingleton<T>, new()
{
    private static T instance;

    // 保存データを一度だけ読み込む
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                if (File.Exists(filePath))
                {
                    instance = JsonMapper.ToObject<T>(File.ReadAllText(filePath));
                }
                else
                {
                    instance = new T();
                }
            }
            return instance;
        }
    }

    private static string filePath
    {
        get { return Application.persistentDataPath + "/" + typeof(T).Name + ".json"; }
    }

    public void Save()
    {
        File.WriteAllText(filePath, JsonMapper.ToJson(this));
    }
}
