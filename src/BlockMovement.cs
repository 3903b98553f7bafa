/// <summary>
/// How a ring turns while it swings: direction, speed ratio and a sine wobble on top. A ring given
/// no movement from the game-play data turns clockwise at full speed.
/// </summary>
[System.Serializable]
public class BlockMovement
{
	public BlockRotationType blockRotationType = BlockRotationType.CW;
	public float movementRatio = 1f;
	public float dynamicRatio = 0f;
}
