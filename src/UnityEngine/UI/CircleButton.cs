/*
 * A button that only responds within a circle, plus a Graphic that draws nothing.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;



public class CircleButton : Button, ICanvasRaycastFilter
{
    [SerializeField]
    private float radius = 75f;

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Accepts a click only within radius of the object's position, compared directly with the
        // screen point.
        return Vector2.Distance(sp, transform.position) < this.radius;
    }
}

namespace UnityEngine.UI
{
    public class GraphicCast : Graphic
    {
        protected override void OnFillVBO(List<UIVertex> vbo)
        {
            base.OnFillVBO(vbo);
            // Clearing the vertex list leaves nothing rendered, while the graphic still takes
            // raycasts.
            vbo.Clear();
        }
    }
}
