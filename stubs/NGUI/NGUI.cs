// Stand-in for the NGUI widgets the game uses (UISprite, UIAtlas, UILabel, UIButtonMessage): the
// values the game sets on them, with nothing drawn. A tap on a button, which NGUI turns into a
// message to its target, is sent by the host (the player's "send").
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public int depth;
	public Color color = new Color( 1, 1, 1, 1 );
	public UIAtlas atlas;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
}
