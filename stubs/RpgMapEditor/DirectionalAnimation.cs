// Stand-in for CreativeSpore RPG Map Editor's DirectionalAnimation and DirectionalAnimationController (an outside asset):
// a character's sprite picked by facing direction and frame. A controller is a Resources asset ("CharaAnime/<name>.asset"):
//     DirectionalAnimationController(FrameCount=3, AnimSpeed=6)
// The art is not here: the sprite of an animation (AnimIndex), a direction and a frame is a blank placeholder named
// "<controller>/<anim>/<direction>/<frame>".
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	public enum eAnimDir
	{
		Down,
		Left,
		Right,
		Up,
	}

	public class DirectionalAnimationController : ScriptableObject
	{
		public int FrameCount = 3;			// 1方向のフレーム数
		public float AnimSpeed = 6f;		// 1秒に進むフレーム数

		private Dictionary<int, Sprite> m_blank = new Dictionary<int, Sprite>();

		public Sprite GetSprite(int _anim, eAnimDir _dir, int _frame)
		{
			int m_frameCount = Mathf.Max(1, FrameCount);
			int m_index = (_anim * 4 + (int)_dir) * m_frameCount + ((_frame % m_frameCount) + m_frameCount) % m_frameCount;
			Sprite m_sprite;
			if (!m_blank.TryGetValue(m_index, out m_sprite))
			{
				var m_tex = new Texture2D(24, 32) { name = name + "/" + _anim + "/" + _dir + "/" + (m_index % m_frameCount) };
				m_sprite = Sprite.Create(m_tex, new Rect(0, 0, m_tex.width, m_tex.height), new Vector2(0.5f, 0.5f));
				m_blank[m_index] = m_sprite;
			}
			return m_sprite;
		}
	}

	public class DirectionalAnimation : MonoBehaviour
	{
		public DirectionalAnimationController DirectionalAnimController;
		public SpriteRenderer TargetSpriteRenderer;
		public eAnimDir AnimDirection = eAnimDir.Down;
		public int AnimIndex;
		public bool IsPlaying = true;

		private float m_frame;

		void Awake()
		{
			if (TargetSpriteRenderer == null) TargetSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
		}

		void Update()
		{
			UpdateAnim(Time.deltaTime);
			if (TargetSpriteRenderer != null) TargetSpriteRenderer.sprite = GetCurrentSprite(AnimDirection);
		}

		// 再生中ならフレームを進める
		public void UpdateAnim(float _deltaTime)
		{
			if (!IsPlaying || DirectionalAnimController == null) return;
			m_frame = (m_frame + _deltaTime * DirectionalAnimController.AnimSpeed) % Mathf.Max(1, DirectionalAnimController.FrameCount);
		}

		public Sprite GetCurrentSprite(eAnimDir _dir)
		{
			return GetCurrentSprite(_dir, (int)m_frame);
		}

		public Sprite GetCurrentSprite(eAnimDir _dir, int _frame)
		{
			return DirectionalAnimController != null ? DirectionalAnimController.GetSprite(AnimIndex, _dir, _frame) : null;
		}
	}
}
