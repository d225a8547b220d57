/// <summary>
/// Text colours of the timed prompts; callers pass 1 for normal text and 2 for an error.
/// </summary>
public enum ColorStyle
{
	Black,
	White,
	Red,
	Yellow,
	Green,
}
