/*
 * On enable, picks a title by comparing the highest block count against boundries.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreTitle : MonoBehaviour {

    public string[] titles;

    GM gm;

    Text text;

    public int[] boundries;
	// Use this for initialization
	void OnEnable () {
        gm = FindObjectOfType<GM>();
        text = GetComponent<Text>();

      text.text = titles[ReturnTitleIndex()];

    }

    int ReturnTitleIndex()
    {
        int x = 0;

        for (int i = 0; i < boundries.Length; i++)
        {
            // The last boundary exceeded wins: boundries 0, 10, 50 with 25 hits give index 1, and
            // when no boundary is exceeded the index is 0.
            if(gm.highestBlocksHit > boundries[i])
            {
                x = i;
                
            }
        }

        return x;
    }
	
}
