/// <summary>
/// How a unit is unlocked: by clearing level data, or by paying data diamonds.
/// </summary>
public class UnlockType
{
	public enum TYPE { LEVEL, DIAMON }

	public TYPE mType;
	public int data;
}
