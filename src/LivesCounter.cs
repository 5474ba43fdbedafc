/*
 * Shows lives as 'x' plus the count, e.g. 'x10', on enable and on each Display call.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesCounter : MonoBehaviour
{
    public GM gm;
    public Text text;


    void OnEnable()
    {
        Display();
    }

    public void Display()
    {
        text.text = "x" + gm.livesActual.ToString();
    }
}
