// Stand-ins for UnityEngine.UI's Text and Button: a label's text, and a button whose onClick runs
// the handlers that a scene wires to it, in order. Part of the plain engine stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			readonly List<Action> handlers = new List<Action> ();

			public void AddListener (Action call)
			{
				handlers.Add (call);
			}

			public void Invoke ()
			{
				foreach (Action handler in handlers) {
					handler ();
				}
			}
		}
	}
}
