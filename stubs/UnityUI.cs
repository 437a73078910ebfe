// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and Gradient: buttons, texts and images hold their
// values; Graphic.Vertices builds the graphic's quad and runs its BaseMeshEffects on it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ToList().ForEach(c => c());
        }
    }
}

namespace UnityEngine
{
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0) };

        public Color Evaluate(float time)
        {
            GradientColorKey a = colorKeys[0], b = colorKeys.Last();
            foreach (GradientColorKey k in colorKeys)
            {
                if (k.time <= time)
                {
                    a = k;
                }
                else
                {
                    b = k;
                    break;
                }
            }
            // Alpha comes from the colour keys here, whereas a Unity Gradient ignores their alpha
            // and takes it from separate alphaKeys.
            return b.time > a.time ? Color.Lerp(a.color, b.color, (time - a.time) / (b.time - a.time)) : a.color;
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        /// <summary>
        /// The quad of this graphic's RectTransform, through the BaseMeshEffects on its object.
        /// </summary>
        public List<UIVertex> Vertices()
        {
            Vector2 s = ((RectTransform)transform).sizeDelta;
            VertexHelper vh = new VertexHelper();
            foreach (Vector2 c in new[] { new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1) })
            {
                vh.verts.Add(new UIVertex { position = new Vector3(c.x * s.x / 2, c.y * s.y / 2, 0), color = color });
            }
            foreach (BaseMeshEffect e in gameObject.components.OfType<BaseMeshEffect>())
            {
                e.ModifyMesh(vh);
            }
            return vh.verts;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
    }

    public class VertexHelper
    {
        internal List<UIVertex> verts = new List<UIVertex>();
        public int currentVertCount { get { return verts.Count; } }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = verts[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            verts[i] = vertex;
        }

        // Two triangles of the quad.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.AddRange(new[] { 0, 1, 2, 2, 3, 0 }.Select(i => verts[i]));
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
