/*
 * On Start, fills its Text component with the localisedString entry for GM's language index and
 * adds itself to a static list of started labels; UpdateString re-reads the index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalisedText : MonoBehaviour {
    
    private Text textBox;
    public static List<LocalisedText> localisedTextStaticList = new List<LocalisedText>(0);
    private GM gm;

    [SerializeField] public string[] localisedString;
    
    void Start()
    {
        textBox = GetComponent<Text>();
        gm = FindObjectOfType<GM>();
        UpdateString();
        localisedTextStaticList.Add(this);
    }

    public void UpdateString()
    {
        textBox.text = localisedString[gm.languageIndex];
    }
}
