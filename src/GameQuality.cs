public enum GameQuality
{
	Best,
	Medium,
	Low,
	Lower,
	Lowest
}
