/*
 * Holds the level text assets behind a static Instance assigned in Awake; numLevel gives their
 * count, and EncryptMaps writes each asset's text, encrypted with EncryptKey, to its own file.
 */
using EncryptStringSample;
using System.IO;
using UnityEngine;

public class LevelDataAssetManager : MonoBehaviour
{
    public TextAsset[] LevelAssets;
    public static LevelDataAssetManager Instance;

    public string EncryptKey;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int numLevel()
    {
        return LevelAssets.Length;
    }

    public void EncryptMaps()
    {
        string encryptStr = null;

        foreach (TextAsset txt in LevelAssets)
        {
            Debug.Log("Encrypt file " + txt.name);

            string fileName = "C://cache/temp" + txt.name.Trim() + ".txt";
            encryptStr = StringCipher.Encrypt(txt.text,EncryptKey);

            File.WriteAllText(fileName, encryptStr);
        }

        Debug.Log("DONE");
    }
}
