/*
 * Loads the TextAsset "sample" from Resources, parses it with MiniJSON and logs three fields.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using DictionaryJSON = System.Collections.Generic.Dictionary<string, object>;
using ListJSON = System.Collections.Generic.List<object>;

public class json : MonoBehaviour
{
    void Start ()
    {
        var json = Resources.Load("sample") as TextAsset;

        var result = Json.Deserialize(json.text) as Dictionary<string, object>;
        Debug.Log((string)result["name"]);
        // MiniJSON gives whole numbers as long, so a cast to int here would fail.
        Debug.Log((long)result["age"]);
        Debug.Log((string)result["bloodType"]);
    }
 
    void Update ()
    {
    }
}
