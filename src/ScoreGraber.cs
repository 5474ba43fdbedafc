/*
 * Shows GM's highest block count each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGraber : MonoBehaviour {

    public GM gm;
    public Text text;

    void OnEnable()
    {
        text.text = gm.highestBlocksHit.ToString();
    }
}
