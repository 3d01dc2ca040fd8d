/*
 * Returns SpriteAlignment.Custom for any object, never inspecting the argument.
 */
using UnityEngine;
namespace CalveLin
{


public static class SpritePivotAlignment
{
	
	public static SpriteAlignment GetSpriteAlignment(GameObject SpriteObject)
	{
		return SpriteAlignment.Custom;
	}
}
}
