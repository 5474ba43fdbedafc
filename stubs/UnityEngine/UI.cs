// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Button) and UnityEngine.Events.
// Draws nothing: the host reads the texts and sprites. Not the Unity engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public int verticesDirtied;

        public void SetVerticesDirty()
        {
            verticesDirtied++;
        }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners) Engine.Guard(call);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene the host registered at that index once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.loads.Add(op);
            return op;
        }
    }
}
