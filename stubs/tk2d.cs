// Stand-in for the 2D Toolkit plug-in: its text mesh, sprite and button.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dButton : MonoBehaviour
{
	public string messageName;

	// A touch on the button: while it is enabled, its message goes to its object.
	public void Press () {
		if (enabled) gameObject.SendMessage (messageName);
	}
}
