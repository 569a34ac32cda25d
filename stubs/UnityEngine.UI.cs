// Stand-in for the engine's UI package (UnityEngine.UI): Text, Button with its onClick, Graphic with the
// mesh it fills, UIVertex and ICanvasRaycastFilter. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(l => l());
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public struct UIVertex
    {
        public Vector3 position;
    }

    /// <summary>Builds its mesh when it starts: OnFillVBO fills the vertices, by default one quad.</summary>
    public class Graphic : MonoBehaviour
    {
        public readonly List<UIVertex> vertices = new List<UIVertex>();

        void Start() => OnFillVBO(vertices);

        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
            var p = transform.position;
            foreach (var (x, y) in new[] { (-50, -50), (-50, 50), (50, 50), (50, -50) })
                vbo.Add(new UIVertex { position = p + new Vector3(x, y, 0) });
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
