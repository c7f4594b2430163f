// Plain stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.Events): the widgets keep their
// state; a button's click runs its listeners. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private Graphic m_TargetGraphic;
        [SerializeField] private bool m_Interactable = true;

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool IsInteractable()
        {
            // Only the flag is read in this stub; Unity also requires every enclosing CanvasGroup
            // to allow interaction.
            return m_Interactable;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        public float value
        {
            get { return m_Value; }
            // Always clamped to 0..1 in this stub; Unity clamps to the slider's minValue and
            // maxValue, which merely default to 0 and 1.
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
