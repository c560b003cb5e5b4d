// Stand-in for Unity's UI and event types (UnityEngine.UI: Text, Button; UnityEngine.Events:
// UnityEvent, UnityAction): a Text keeps its string and a Button's onClick calls its listeners
// when the host clicks it.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => mListeners.Add(call);
        public void Invoke() { foreach (UnityAction a in mListeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>What a click on a shown, interactable button does.</summary>
        public void Click()
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }

        internal override void OnCloned() { onClick = new ButtonClickedEvent(); }
    }
}
