// Stand-in for CreativeSpore RPG Map Editor's AutoTileMap and AutoTileMapData (an outside asset): the field's tile map.
// Its size, cell size and each tile's collision come from an AutoTileMapData loaded from Resources ("MapData/<name>.asset"):
//     AutoTileMapData(CellSize=(0.24, 0.24), Collision=[
//         "##########",
//         "#....~...#",
//         "##########"])
// one string a row from the top, one character a tile from the left: '#' BLOCK, '~' OVERLAY (passable, drawn over), others PASSABLE.
// Tile (x, y) lies right and down from the map's position. Nothing is drawn; the minimap is a blank sprite of one pixel a tile.
using System;
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	public enum eTileCollisionType
	{
		EMPTY = -1,	// マップの外
		PASSABLE,
		BLOCK,
		OVERLAY,
	}

	public class AutoTileMapData : ScriptableObject
	{
		public Vector2 CellSize = new Vector2(0.24f, 0.24f);
		public string[] Collision = new string[0];
	}

	public class AutoTileMap : MonoBehaviour
	{
		public static AutoTileMap Instance { get; private set; }

		[SerializeField]
		private AutoTileMapData mapData;
		public SpriteRenderer EditorMinimapRender;

		private eTileCollisionType[,] m_collision = new eTileCollisionType[0, 0];

		public AutoTileMapData MapData { get { return mapData; } set { mapData = value; LoadMap(); } }
		public int MapTileWidth { get { return m_collision.GetLength(0); } }
		public int MapTileHeight { get { return m_collision.GetLength(1); } }
		public Vector2 CellSize { get { return mapData != null ? mapData.CellSize : Vector2.zero; } }

		void Awake()
		{
			Instance = this;
			if (EditorMinimapRender == null)
			{
				var m_obj = new GameObject("EditorMinimap");
				m_obj.transform.SetParent(transform, false);
				EditorMinimapRender = m_obj.AddComponent<SpriteRenderer>();
			}
			LoadMap();
		}

		void OnDestroy()
		{
			if (Instance == this) Instance = null;
		}

		private void LoadMap()
		{
			string[] m_rows = mapData != null ? mapData.Collision : new string[0];
			int m_w = 0;
			foreach (string m_row in m_rows) m_w = Math.Max(m_w, m_row.Length);
			m_collision = new eTileCollisionType[m_w, m_rows.Length];
			for (int y = 0; y < m_rows.Length; y++)
			{
				for (int x = 0; x < m_w; x++)
				{
					char m_c = x < m_rows[y].Length ? m_rows[y][x] : '.';
					m_collision[x, y] = m_c == '#' ? eTileCollisionType.BLOCK : m_c == '~' ? eTileCollisionType.OVERLAY : eTileCollisionType.PASSABLE;
				}
			}
			if (EditorMinimapRender != null && mapData != null)
			{
				var m_tex = new Texture2D(Math.Max(1, m_w), Math.Max(1, m_rows.Length)) { name = mapData.name };
				EditorMinimapRender.sprite = Sprite.Create(m_tex, new Rect(0, 0, m_tex.width, m_tex.height), new Vector2(0.5f, 0.5f));
			}
		}

		public eTileCollisionType GetAutotileCollisionAtPosition(Vector2 _pos)
		{
			Vector2 m_cell = CellSize;
			if (m_cell.x <= 0f || m_cell.y <= 0f) return eTileCollisionType.EMPTY;
			int m_x = (int)Math.Floor((_pos.x - transform.position.x) / m_cell.x);
			int m_y = (int)Math.Floor((transform.position.y - _pos.y) / m_cell.y);
			if (m_x < 0 || m_y < 0 || m_x >= MapTileWidth || m_y >= MapTileHeight) return eTileCollisionType.EMPTY;
			return m_collision[m_x, m_y];
		}
	}
}
