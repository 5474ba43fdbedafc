/*
 * Keeps a language button's sprite in step with GM's language index: it reads the index on Start,
 * and Flip cycles it and passes the new index to GM.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalisationManager : MonoBehaviour {
	public int languageIndex = 0;
	public Sprite[] languageSprite;
	public Image languageButtonImage;

	private void Start()
    {
		Set();
	}

	private void Set() {
		languageIndex = FindObjectOfType<GM>().languageIndex;
		languageButtonImage.sprite = languageSprite[languageIndex];
    }

    public void Flip()
    {
		languageIndex++;
        // Wraps past the last sprite, so with three sprites index 2 flips to 0.
        if (languageIndex == languageSprite.Length)
        {
            languageIndex = 0;
        }
		languageButtonImage.sprite = languageSprite[languageIndex];
		FindObjectOfType<GM>().ChangeLanguage(languageIndex);
    }
}
