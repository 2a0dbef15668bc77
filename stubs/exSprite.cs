/*
 * Stand-in for the sprite library's exSprite and exAtlas. There are no pixels: an atlas holds only
 * its elements' names, and a sprite the element it shows, its scale and its color.
 */
using System.Collections.Generic;
using UnityEngine;

public class exAtlas
{
	public List<string> elements = new List<string>();

	public int GetIndexByName(string p_name)
	{
		return elements.IndexOf(p_name);
	}
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public Vector2 scale = Vector2.one;
	public Color color = new Color(1, 1, 1, 1);

	public void SetSprite(exAtlas p_atlas, int p_index, bool p_useTextureOffset)
	{
		atlas = p_atlas;
		index = p_index;
	}
}
