// Stand-ins for Unity's art and audio: clips and sprites carry only a name, an AudioSource prints
// a line where a speaker would sound, and Collider2D is a box centred on its object. Part of the
// plain engine stand-in; nothing is drawn or heard.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Console.WriteLine ("sound: " + clip.name + " on " + gameObject.name);
		}

		public void Pause ()
		{
			isPlaying = false;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Collider2D : Component
	{
		public Vector3 size;

		internal bool Holds (Vector3 point, float width, float height)
		{
			Vector3 centre = transform.position;
			return Math.Abs (point.x - centre.x) <= (size.x + width) / 2 && Math.Abs (point.y - centre.y) <= (size.y + height) / 2;
		}
	}
}
