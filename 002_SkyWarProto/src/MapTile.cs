/*
 * Places a tile in isometric space: setting TilePosition scales the tile coordinates by TILE_SIZE
 * into the IsoTransform position, so tile (2, 5) becomes (6, 0, 15). The IsoTransform is fetched
 * on the first set.
 */
using UnityEngine;
using Assets.UltimateIsometricToolkit.Scripts.Core;

public class MapTile : MonoBehaviour
{
	public static Vector2 TILE_SIZE = new Vector2(3, 3);

	public IntVector2 TilePosition
	{
		get { return m_tilePosition; }
		set
		{
			m_tilePosition = value;
			UpdateIsoPos();
		}
	}

	public int ID
	{
		get;
		set;
	}

	private IntVector2 m_tilePosition;
	private IsoTransform m_isoTr;

	private void UpdateIsoPos()
	{
		if(m_isoTr == null)
		{
			m_isoTr = GetComponent<IsoTransform>();
		}
		m_isoTr.Position = new Vector3(m_tilePosition.x * TILE_SIZE.x, 0, m_tilePosition.y * TILE_SIZE.y);
	}
}
