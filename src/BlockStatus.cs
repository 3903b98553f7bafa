public enum BlockStatus
{
	Active,
	Inactive
}
