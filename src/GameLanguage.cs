public enum GameLanguage
{
	English,
	Korean,
	ChineseSimplified,
	ChineseTraditional,
	Japanese,
	French,
	German,
	Spanish,
	Portugues,
	Italian,
	Russian,
	Arabic
}
