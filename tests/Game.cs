using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test keeps its settings apart, plays a scene of the example with typed commands and reads what was printed.</summary>
public abstract class Game
{
	protected Game() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Console.SetError(TextWriter.Null);
	}

	protected static string Play(string scene, params string[] commands) => Play(scene, (IEnumerable<string>)commands);

	// The commands are read one at a time, so a command can be worked out from what the screen shows by then.
	protected static string Play(string scene, IEnumerable<string> commands) {
		var output = new StringWriter();
		var before = Console.Out;
		Console.SetOut(output);
		try {
			Example.Play(scene, new Commands(commands));
		} finally {
			Console.SetOut(before);
		}
		return output.ToString();
	}

	protected static string Tap(float x, float y) => $"touch began {x} {y}\ntouch ended {x} {y}";

	/// <summary>Presses on the ball where the camera shows it, then moves the pointer to (x, y).</summary>
	protected static IEnumerable<string> Throw(string ball, int x = 240, int y = 600) {
		var at = Camera.main.WorldToScreenPoint(GameObject.Find(ball).transform.position);
		yield return $"move {at.x:0} {at.y:0}";
		yield return "press";
		yield return $"move {x} {y}";
		yield return "release";
	}

	class Commands : TextReader
	{
		readonly IEnumerator<string> lines;
		public Commands(IEnumerable<string> lines) { this.lines = Split(lines); }
		static IEnumerator<string> Split(IEnumerable<string> lines) { foreach (var l in lines) foreach (var part in l.Split('\n')) yield return part; }
		public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
	}
}
