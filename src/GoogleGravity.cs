using UnityEngine;

/// <summary>
/// Values follow Android's Gravity bit layout and combine with OR, e.g. TOP | RIGHT = 0x30 | 0x05 =
/// 0x35.
/// </summary>
public class GoogleGravity : MonoBehaviour {
    /// <summary>
    /// The constant that defines the center for horizontal and vertical placement.
    /// </summary>
    public const int CENTER = 0x11;
	
	/// <summary>
	/// The bit that defines the left constant for horizontal placement.
	/// </summary>
	public const int LEFT = 0x3;
	
	/// <summary>
	/// The bit that defines the right for horizontal placement.
	/// </summary>
	public const int RIGHT = 0x5;
	
	/// <summary>
    /// The constant that defines the position for the bottom constraint.
    /// </summary>
    public const int BOTTOM = 0x50;
	
	/// <summary>
	/// The bit that defines the top for vertical placement.
	/// </summary>
	public const int TOP = 0x30;
}
