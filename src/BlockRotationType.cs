public enum BlockRotationType
{
	CW,
	CCW,
	Random
}
