// Stand-in for UnityEngine.UI's controls (Selectable, Button, Slider, Scrollbar, InputField, Dropdown): plain state and events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public bool interactable = true;

		public Image image
		{
			get
			{
				// If there is no Image, one is added to the object, where Unity returns null.
				Image found = this.GetComponent<Image>();
				return found != null ? found : this.gameObject.AddComponent<Image>();
			}
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		protected internal override void OnCloned(Component original)
		{
			// A clone gets an empty event, where Unity's Instantiate copies the persistent
			// listeners.
			this.onClick = new ButtonClickedEvent();
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float min;
		private float max = 1f;
		private float current;

		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue
		{
			get { return this.min; }
			set { this.min = value; this.Set(this.current); }
		}

		public float maxValue
		{
			get { return this.max; }
			set { this.max = value; this.Set(this.current); }
		}

		public float value
		{
			get { return this.current; }
			set { this.Set(value); }
		}

		private void Set(float input)
		{
			float clamped = input < this.min ? this.min : (input > this.max ? this.max : input);
			if (clamped != this.current)
			{
				this.current = clamped;
				this.onValueChanged.Invoke(clamped);
			}
		}

		protected internal override void OnCloned(Component original)
		{
			// As with Button, a clone starts with no value-changed listeners.
			this.onValueChanged = new SliderEvent();
		}
	}

	public class Scrollbar : Selectable
	{
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		private int current;

		public List<OptionData> options = new List<OptionData>();

		public DropdownEvent onValueChanged = new DropdownEvent();

		// The caption label: it shows the chosen option's text (the scene sets it).
		public Text captionText;

		public int value
		{
			get { return this.current; }
			set
			{
				if (value == this.current || this.options.Count == 0)
				{
					return;
				}
				this.current = value < 0 ? 0 : (value > this.options.Count - 1 ? this.options.Count - 1 : value);
				this.RefreshShownValue();
				this.onValueChanged.Invoke(this.current);
			}
		}

		public void AddOptions(List<OptionData> options)
		{
			this.options.AddRange(options);
			this.RefreshShownValue();
		}

		public void ClearOptions()
		{
			this.options.Clear();
			this.current = 0;
			this.RefreshShownValue();
		}

		public void RefreshShownValue()
		{
			if (this.captionText != null)
			{
				this.captionText.text = this.options.Count > 0 ? this.options[this.current].text ?? "" : "";
			}
		}

		protected internal override void OnCloned(Component original)
		{
			this.options = new List<OptionData>(this.options);
			this.onValueChanged = new DropdownEvent();
		}
	}
}
