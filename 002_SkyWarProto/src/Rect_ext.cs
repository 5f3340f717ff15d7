/*
 * Grows a Rect in place on every side; (0, 0, 10, 10) extended by 2 and 3 becomes (-2, -3, 14,
 * 16).
 */
using UnityEngine;

public static class Rect_ext
{

	public static void Extend(this ref Rect rect, float extx, float exty)
	{
		rect.x -= extx;
		rect.y -= exty;
		rect.width = rect.width + extx + extx;
		rect.height = rect.height + exty + exty;
	}
}
