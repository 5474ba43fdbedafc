/*
 * Caps the frame rate at 60, loads the given scene in the background, and lets it activate only
 * after delay seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipScene : MonoBehaviour {

	public float delay;
	public int scene;

	AsyncOperation ao;

	// Use this for initialization
	void Start () {

        Application.targetFrameRate = 60;

		Invoke ("Skip", delay);
		ao = SceneManager.LoadSceneAsync (scene);
		ao.allowSceneActivation = false;
	}
	
	void Skip ()
	{
		ao.allowSceneActivation = true;
	}
}
