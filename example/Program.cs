using System;
using UnityEngine;

// The host's part: registers the levels, loads level 0 and runs the player on standard input.
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Player.Begin(0);
		Player.Run(Console.In);
	}
}
