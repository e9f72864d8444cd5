/*
 * Turn-state values InitScene keeps in its single int ex slot.
 */
using UnityEngine;

namespace InitSceneHeader
{
	public class ISH
	{
		////--Turn Header--
		public const int TURN_START   = 0;
		public const int TURN_LOAD_NOW   = 1;
	}
}
