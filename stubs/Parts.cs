// Stand-in for the Unity engine: not the engine, only the members of its parts (renderers, lights, UI,
// pointer events, scenes, navigation) that src/ calls. Nothing is drawn: each part keeps the values
// the scripts set and read, and does what they rely on. The host's side is marked as such.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        // The host's side: the materials given in the editor, shared until the scripts ask for them.
        public Material[] sharedMaterials = new Material[0];
        bool own;

        public Material material { set { sharedMaterials = new[] { value }; own = true; } }

        // This renderer's own copies.
        public Material[] materials
        {
            get
            {
                if (!own)
                    sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material { name = m.name, color = m.color });
                own = true;
                return sharedMaterials;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Outline : Behaviour
    {
    }

    // value stays within minValue and maxValue.
    public class Slider : Behaviour
    {
        public float minValue;
        float max = 1, current;

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, max); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    // Sent by the host, which does the event system's part.
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int pending = -1;

        // At the end of the frame the scene's objects go and scene i is built; statics stay.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        // The host's side: what builds scene i, in place of a scene file.
        public static void Register(int sceneBuildIndex, Action build)
        {
            builders[sceneBuildIndex] = build;
        }
    }
}

namespace UnityEngine.AI
{
    // Moves its object straight toward the destination at its speed, once a frame.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120;
        Vector3 target;
        bool moving;

        public Vector3 destination
        {
            get { return target; }
            set { target = value; moving = true; }
        }

        public bool hasPath { get { return moving; } }
        public float remainingDistance { get { return moving ? (target - transform.position).magnitude : 0; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            Vector3 way = target - transform.position;
            float step = speed * Time.deltaTime;
            if (!moving)
                return;
            if (way.magnitude <= step)
            {
                transform.position = target;
                moving = false;
            }
            else
                transform.position += way.normalized * step;
        }
    }
}
