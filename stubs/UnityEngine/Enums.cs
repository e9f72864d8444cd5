// Part of the Unity engine stand-in: the engine's plain enums that the scripts use (Unity's member names and numbers).
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public enum TextAnchor { }

    public enum HorizontalWrapMode { Overflow = 1 }

    public enum VerticalWrapMode { Overflow = 1 }

    public enum FilterMode { Point = 0, Bilinear = 1 }

    public enum TextureFormat { RGBA32 = 4, ETC2_RGBA8 = 47 }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
}
