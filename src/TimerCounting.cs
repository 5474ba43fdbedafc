/*
 * Runs a stopwatch shown on this object's Text: Activate zeroes and starts it, each frame then
 * adds the frame time and rewrites the text, and DeActive stops it while the last values stay
 * readable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCounting : MonoBehaviour
{
    private float counter;

    private float minutes;
    private float seconds;
    private float fraction;

    private bool activated;

    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        if (activated)
        {
            Count();
        }
    }

    void Count()
    {
        counter += Time.deltaTime;
        minutes = Mathf.Floor(counter / 60);
        seconds = Mathf.Floor(counter % 60);
        // Hundredths of a second: counter 75.437 gives minutes 1, seconds 15 and fraction 43.
        fraction = Mathf.Floor(counter * 100 % 100);

        Display();
    }

    void Display()
    {
        text.text = string.Format("{0:00} : {1:00} : {2:00}",minutes, seconds, fraction);
    }

    public string ReturnFormatedTime()
    {
        return text.text;
    }

    public float ReturnCounter()
    {
        return counter;
    }

    public void DeActive()
    {
        activated = false;
    }

    public void Activate()
    {
        // Fetched again here so Activate works even if it runs before Start.
        text = GetComponent<Text>();
        counter = 0;
        minutes = 0;
        seconds = 0;
        fraction = 0;
        text.text = "00.00.00";
        activated = true;
    }
}
