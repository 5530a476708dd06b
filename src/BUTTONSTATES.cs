/// <summary>
/// Ordered as a press goes: down, held, released.
/// </summary>
public enum BUTTONSTATES
{
	none,
	buttonDown,
	buttonPressed,
	buttonUP
}
