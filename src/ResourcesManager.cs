/*
 * Reads a JSON array of skin names from Resources and stores each name in a static list. For every
 * skin it also loads two sprites into a static dictionary. Because both collections are static,
 * they stay filled across instances.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ResourcesManager : MonoBehaviour
{

    //加载所有皮肤，Dictionary，保存皮肤图片
    public static Dictionary<string, Sprite>
         spriteDict = new Dictionary<string, Sprite>();

    //加载皮肤信息，保存每个皮肤的名称
    public static List<string> ballDic = new List<string>();

    void Awake()
    {
        var jsontext = Resources.Load<TextAsset>("RollingBounder/Shop/data");
        var dataArray = JSON.Parse(jsontext.text).AsArray;

        for (int j = 0; j < dataArray.Count; j++)
        {
            var key = dataArray[j].Value;
            // Only the "_1" key is checked: a name already loaded, for example from a repeated
            // array entry, is skipped. Without this check, the two Add calls would throw on a
            // duplicate key.
            if (!(spriteDict.ContainsKey(key + "_" + 1)))
            {

                // For a name "red", this loads Balls/red_1 and Balls/red_2 under the keys "red_1"
                // and "red_2".
                spriteDict.Add(key + "_" + 1, Resources.Load<Sprite>("RollingBounder/Balls/" + key + "_1"));
                spriteDict.Add(key + "_" + 2, Resources.Load<Sprite>("RollingBounder/Balls/" + key + "_2"));

                ballDic.Add(key);

            }

        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {


    }
}
