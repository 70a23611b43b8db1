// Stand-in for UnityEngine.Object, the base of everything in a scene: cloning, destroying and
// keeping objects across scene loads. Part of the plain engine stand-in; Unity is not rebuilt.
namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original)
		{
			GameObject copy = Copy ((GameObject)original);
			copy.name += "(Clone)";
			return copy;
		}

		static GameObject Copy (GameObject original)
		{
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.SetActive (original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components) {
				if (!(component is Transform)) {
					Component clone = (Component)component.MemberwiseClone ();
					clone.gameObject = copy;
					if (clone is Behaviour behaviour) {
						behaviour.started = false;
					}
					copy.components.Add (clone);
				}
			}
			foreach (Transform child in original.transform) {
				Copy (child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t)
		{
			Engine.Destroy ((GameObject)obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}
}
