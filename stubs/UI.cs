// Stand-in for Unity's UI and event system: Image and Text keep their state (nothing is drawn), and
// an EventTrigger runs its entries when the host passes a pointer event.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;

		internal override string Describe() => $"Image sprite={sprite} color={color} fill={fillAmount}";
	}

	public class Text : Component {
		public string text = "";
		public Color color;

		internal override string Describe() => $"Text \"{text}\" color={color}";
	}
}

namespace UnityEngine.EventSystems {

	public enum EventTriggerType { PointerEnter, PointerExit, PointerClick }

	public class BaseEventData {
	}

	/// <summary>
	/// Runs the entries of a pointer event's type.
	/// </summary>
	public class EventTrigger : Component {
		public class TriggerEvent {
			Action<BaseEventData> listeners;

			public void AddListener(Action<BaseEventData> call) => listeners += call;
			internal void Invoke(BaseEventData data) => listeners?.Invoke(data);
		}

		public class Entry {
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public void OnPointerEnter(BaseEventData data) => Run(EventTriggerType.PointerEnter, data);
		public void OnPointerExit(BaseEventData data) => Run(EventTriggerType.PointerExit, data);
		public void OnPointerClick(BaseEventData data) => Run(EventTriggerType.PointerClick, data);

		void Run(EventTriggerType type, BaseEventData data)
		{
			foreach (Entry entry in triggers.ToArray())
				if (entry.eventID == type) entry.callback.Invoke(data);
		}
	}
}
