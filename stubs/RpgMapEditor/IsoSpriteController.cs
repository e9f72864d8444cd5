// Stand-in for CreativeSpore RPG Map Editor's IsoSpriteController (an outside asset): keeps a character's sprite in draw order by
// its height on the map (lower on the map = nearer), AddZ pushing it further back. Nothing is drawn; only the z is kept.
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	public class IsoSpriteController : MonoBehaviour
	{
		public float AddZ;

		private SpriteRenderer m_sprite;

		void Awake()
		{
			m_sprite = GetComponentInChildren<SpriteRenderer>();
		}

		void LateUpdate()
		{
			if (m_sprite == null || m_sprite.transform == transform) return;
			Vector3 m_pos = m_sprite.transform.localPosition;
			m_sprite.transform.localPosition = new Vector3(m_pos.x, m_pos.y, transform.position.y * 0.01f + AddZ);
		}
	}
}
