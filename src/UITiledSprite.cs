/*
 * Reports its sprite type as tiled, otherwise behaving as UISlicedSprite.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override Type type
	{
		get { return Type.Tiled; }
	}
}
