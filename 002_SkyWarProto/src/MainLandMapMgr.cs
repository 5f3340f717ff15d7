/*
 * Keeps a grid of occupancy bytes for the main land and answers whether a cell or a building
 * footprint is blocked. The grid is addressed by logical coordinates centred on zero. InitScene
 * sizes the grid and must run before any flag call; Initialize does this with a 1000 by 1000 map.
 * Cells outside the region given to SetAcceptableRegion count as blocked, so placement checks need
 * that region set as well as the flags. Any nonzero byte means the cell is occupied.
 */
using UnityEngine;

[RegisterSystem(typeof(MainLandMapMgr))]
public class MainLandMapMgr : TCoreSystem<MainLandMapMgr>, IInitializeable
{
	/// <summary>
	/// The half sizes shift logical coordinates into array indices: with width 1000, logical x from
	/// -500 to 499 maps to index 0 to 999.
	/// </summary>
	private int _MapSizeX;
	private int _HalfMapSizeX;
	private int _MapSizeY;
	private int _HalfMapSizeY;
	
    private Vector3 _MapOrgin = Vector3.zero;
	public Vector3 m_MapOrgin{
		get {return _MapOrgin;}
	}
    public void SetMapOrigin(Vector3 origin)
    {
        _MapOrgin = origin;
    }
	public int m_MapSizeX{
		get {return _MapSizeX;}
	}
	public int m_MapSizeY{
		get {return _MapSizeY;}
	}

    byte[][] m_Bitmap;

    public IntRect m_allowRegion;

    public void SetAcceptableRegion(IntRect intRect)
    {
        m_allowRegion = intRect;
    }

	/// <summary>
	/// Outside the acceptable region a cell reads as blocked. Inside it, the bitmap is indexed with
	/// no size check, so the region has to lie within the map.
	/// </summary>
	public bool HasFlag(int x, int y){
        if (!m_allowRegion.Contains(x, y))
            return true;

		return (m_Bitmap[x+_HalfMapSizeX][y+_HalfMapSizeY]==0) ? false:true;
	}
	
	/// <summary>
	/// Writes with no region or bounds check; an x or y that maps outside the array throws.
	/// </summary>
	public void SetFlag(int x, int y, byte flag){
        m_Bitmap[x + _HalfMapSizeX][y + _HalfMapSizeY] = flag;
	}

	/// <summary>
	/// Marks a sizeX by sizeY block whose corner is (x, y). Cells that fall off the map are
	/// skipped, and a zero or negative size writes nothing.
	/// </summary>
	public void SetRegionFlag(int x, int y, int sizeX, int sizeY, byte flag){
		for (int i = 0; i < sizeX; i++) {
			int logicX=x+i+_HalfMapSizeX;
			for (int j = 0; j < sizeY; j++) {
				int logicY=y+j+_HalfMapSizeY;
				if(logicX >=0 && logicX < _MapSizeX && logicY >=0 && logicY<_MapSizeY)
					m_Bitmap[logicX][logicY]=flag;
			}
		}
	}

	/// <summary>
	/// Returns true at the first cell that is off the map, outside the acceptable region or
	/// nonzero, so a footprint is free only if every cell passes. Example: a 2 by 2 check at x 499
	/// on a 1000-wide map reaches logical x 500, index 1000, and returns true.
	/// </summary>
	public bool HasRegionFlag(int x, int y, int sizeX, int sizeY){
		for (int i = 0; i < sizeX; i++) {
			int logicX=x+i+_HalfMapSizeX;
			for (int j = 0; j < sizeY; j++) {
				int logicY=y+j+_HalfMapSizeY;
				if(logicX >=0 && logicX < _MapSizeX && logicY >=0 && logicY<_MapSizeY){
                    if (m_allowRegion.Contains(x + i, y + j))
                    {
                        if (m_Bitmap[logicX][logicY] != 0)
                            return true;
                    }
                    else
                        return true;
                }
                else
                    return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Assumes the actor is a Building. The view component's logic position is the footprint
    /// corner, and the shop config's width and length are the X and Y extents.
    /// </summary>
    public bool CanLayDown(SceneActor act)
    {
        Building b = act as Building;

        int startLogicX = b.BuildingViewComponent.m_LogicX;
        int startLogicY = b.BuildingViewComponent.m_LogicY;

        zenrelin.ResBuildingShop shop = b.Info.Config;

        return !HasRegionFlag(startLogicX, startLogicY, shop.width, shop.length);
    }

	public void Initialize()
	{
		SceneData sceneData = new SceneData();

        sceneData.m_MapOrgin = Vector2.zero;
        sceneData.m_MapWidth = 1000;
        sceneData.m_MapHeight = 1000;

		InitScene(sceneData);
	}

	public void UnInitialize()
	{



	}

	/// <summary>
	/// The origin is copied from the scene data, with its Vector2 widened to z = 0.
	/// </summary>
	public void InitScene(SceneData sceneData){
        _MapOrgin = sceneData.m_MapOrgin;
		_MapSizeX = sceneData.m_MapWidth;
		_HalfMapSizeX = _MapSizeX / 2;
		_MapSizeY = sceneData.m_MapHeight;
		_HalfMapSizeY = sceneData.m_MapHeight / 2;
        
        // Stored column by column as m_Bitmap[x][y], with every cell starting at 0 (free).
        m_Bitmap = new byte[_MapSizeX][];
        for (int i = 0; i < _MapSizeX; ++i)
        {
            byte[] v = new byte[_MapSizeY];
            m_Bitmap[i] = v;
            for (int j = 0; j < _MapSizeY; ++j)
            {
                v[j] = 0;
            }
        }
	}

    /// <summary>
    /// Clears every flag by giving each column a fresh array of the current height. InitScene must
    /// have run first. The acceptable region and the origin stay as they were.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < _MapSizeX; ++i)
        {
            byte[] v = new byte[_MapSizeY];
            m_Bitmap[i] = v;
            for (int j = 0; j < _MapSizeY; ++j)
            {
                v[j] = 0;
            }
        }
    }
}

//scene相关的data
public class SceneData
{
    public Vector2 m_MapOrgin;
    public int m_MapWidth;
    public int m_MapHeight;
    public byte[][] m_Bitmap;
}
