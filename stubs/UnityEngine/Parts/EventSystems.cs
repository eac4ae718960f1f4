// Stand-in for the engine's UI event system (UnityEngine.EventSystems): the current EventSystem and its selection.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem != null ? eventSystem.currentInputModule : null; }
		public BaseInputModule currentInputModule { get; private set; }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class EventSystem : UIBehaviour
	{
		static List<EventSystem> systems = new List<EventSystem>();
		// As in the engine: the first enabled EventSystem is the current one (a host Reset destroys without OnDisable).
		public static EventSystem current { get { systems.RemoveAll(s => !s); return systems.Count > 0 ? systems[0] : null; } }
		public GameObject currentSelectedGameObject { get; private set; }
		public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		void OnEnable() { systems.Add(this); }
		void OnDisable() { systems.Remove(this); }
	}

	public abstract class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule
	{
		public enum InputMode { Mouse, Buttons }
		// The engine's own module always reports Mouse here (the property is obsolete there).
		public InputMode inputMode { get { return InputMode.Mouse; } }
	}
}
