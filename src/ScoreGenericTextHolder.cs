/*
 * Displays one score record as hits, misses and a one-decimal percentage; e.g. 7 hits of 10 at 70
 * shows 7, 3 and '70.0 %'.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGenericTextHolder : MonoBehaviour
{
    public Text hitText, missedText, percentageText;

    public GameObject bestObj;

    public void UpdateScore(int hit, int total, float percentage, bool best)
    {
        hitText.text = hit.ToString("0");
        missedText.text = (total - hit).ToString("0");
        percentageText.text = percentage.ToString("0.0") + " %";

        // best only turns the marker on; Refresh turns it off.
        if (best)
        {
            if (bestObj)
            {
                bestObj.SetActive(true);
            }
        } }

    public void Refresh()
    {
        if (bestObj)
        {
            bestObj.SetActive(false);
        }

    }
}
