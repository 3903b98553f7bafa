public enum CreatureQuality
{
	High,
	Static
}
