// On-screen buttons (touch); the value indexes InputManager's screen state arrays.
public enum EScreenKey
{
	None = 0,
	Left = 1,
	Right = 2,
	Accelerate = 3,
}
