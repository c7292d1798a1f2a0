/*
 * Serializable glyph record holding quad and UV corners, flip flag, advance and channel.
 */
using UnityEngine;

[System.Serializable]
public class tk2dFontChar
{
	public Vector3 p0, p1;
	public Vector3 uv0, uv1;
	public bool flipped;
	public Vector2[] gradientUv = null;
	public float advance;
	public int channel;
}
