// Stand-in for Unity's UI, written for this project from how src/ and the example call it. Not Unity's code.
using System;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Toggle : Behaviour {
		public bool interactable = true;
		public Action<bool> onValueChanged;
		bool on;

		/// <summary>onValueChanged is fired only when the value changes.</summary>
		public bool isOn {
			get => on;
			set {
				if (on != value) {
					on = value;
					onValueChanged?.Invoke(value);
				}
			}
		}
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;
	}
}
