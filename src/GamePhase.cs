public enum GamePhase
{
	Title,
	Home,
	Tutorial,
	Starting,
	Moving,
	Inserting,
	Waiting,
	Failed,
	SaveLife,
	Result
}
