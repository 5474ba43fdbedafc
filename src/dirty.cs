using UnityEngine;
using UnityEngine.UI;

public class dirty : MonoBehaviour {

    private Image image;

    // Use this for initialization
    void Start () {
        // Needs an Image on this same object.
        image = GetComponent<Image> ();
    }

    // Update is called once per frame
    void Update () {
        // Rebuilds the mesh every frame, even when unchanged.
        image.SetVerticesDirty();
    }
}
