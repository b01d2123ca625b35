/*
 * Stand-in for Unity's UI, EventSystems and Events modules (UnityEngine.UI,
 * UnityEngine.EventSystems, UnityEngine.Events). Only the members the game's scripts call; it
 * draws nothing.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public enum InputButton
        {
            Left
        }

        public InputButton button;
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        /// <summary>Nothing is drawn, so there are no vertices to clear.</summary>
        public void Clear()
        {
        }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        protected bool useLegacyMeshGeneration;

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// Always true in this stub, while Unity's Image tests the sprite's alpha against
        /// alphaHitTestMinimumThreshold.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }
    }

    public class Text : Graphic
    {
        public string text = "";

        /// <summary>Grows with the text's lines, 40 units each.</summary>
        public float preferredHeight { get { return 40 * (text ?? "").Split('\n').Length; } }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }

        /// <summary>Interactable unless a CanvasGroup on its path says otherwise.</summary>
        public bool IsInteractable()
        {
            return Engine.Interactable(this);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
                onClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// This is a plain field in this stub. Unity's Slider clamps value between minValue and
        /// maxValue and raises onValueChanged.
        /// </summary>
        public float value;
        public float maxValue = 1;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }
}
