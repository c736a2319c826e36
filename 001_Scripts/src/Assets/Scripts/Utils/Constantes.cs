/*
 * Shared enums for hand side, Razer Hydra hands and buttons, and Kinect recording and depth view
 * modes; each button value is one distinct bit, so several buttons combine into one mask.
 */
#region Constantes détections

public enum Side
{
	Right, Left
};

#endregion

#region Razer Hydra

public enum SixenseHands {
	UNKNOWN = 0,
	LEFT,
	RIGHT,
}

public enum SixenseButtons {
	START = 				1 << 0,	// 1
	ONE = 					1 << 5,	// 32,
	TWO = 					1 << 6,	// 64,
	THREE = 				1 << 3,	// 8,
	FOUR = 					1 << 4,	// 16,
	BUMPER = 				1 << 7,	// 128,
	JOYSTICK = 				1 << 8,	// 256,
	TRIGGER = 				1 << 9,	// 512,
};

#endregion

#region Kinect V2

public enum RecorderState
{
	Idling, Recording, Playing
}

public enum DepthViewMode
{
	SeparateSourceReaders = 0, MultiSourceReader = 1,
}

#endregion
