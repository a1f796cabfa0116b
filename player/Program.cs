using System;

//the start: loads the scene, then runs the commands read from standard input, one a line
public static class Program
{
	public static void Main()
	{
		Player player = new Player();
		string strLine;
		// ReadLine gives null at end of input, which ends the run as "quit" does; "quit" is
		// matched after trimming, so surrounding spaces still stop it.
		while ((strLine = Console.ReadLine()) != null)
		{
			if (strLine.Trim() == "quit")
			{
				break;
			}
			try
			{
				Console.Write(player.Run(strLine));
			}
			catch (ArgumentException exception)
			{
				//a name that isn't on screen: one line, as for an unknown command, and go on
				Console.WriteLine(exception.Message);
			}
			catch (Exception exception) when (exception is IndexOutOfRangeException || exception is FormatException)
			{
				//a missing argument or a number that isn't one: one line, and go on
				Console.WriteLine("bad command: " + strLine.Trim());
			}
		}
	}
}
