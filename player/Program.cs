using System;

// Starts the game in the console: `dotnet run --project player -- [Scene]`, commands on standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		PlayerHost.Run(args.Length > 0 ? args[0] : "Loader", Console.In, Console.Out, null);
	}
}
