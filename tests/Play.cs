using UnityEngine;
using Xunit;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the player does: a scene from the player's builder, then typed commands.
static class Play
{
	// A fresh game, with the saved state that setup gives, opened at the scene.
	public static string Start(string scene, System.Action setup = null)
	{
		Engine.Reset();
		setup?.Invoke();
		Player.Start(scene);
		return Player.Show();
	}

	public static string Do(params string[] commands)
	{
		foreach (string command in commands) {
			Assert.Null(Player.Command(command));
		}
		return Player.Show();
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
