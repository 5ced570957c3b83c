using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the game as a person does: starts host/ on its own save file, types the commands
/// (separated by ';') and reads back what it printed and what it saved.
/// </summary>
public sealed class Player {
	readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
	string SaveFile => Path.Combine(folder, "playerprefs.txt");

	/// <summary>A returning player: the guide was seen and the share code is AH99H.</summary>
	public const string Returning = "isFirstTime=1 myShareCode=AH99H ";
	public const string ToPackMenu = "click Start; wait 1.2; ";
	public const string Fire = "touch 320 300; release; wait 1.5; ";
	public const string Fail = Fire + "hit fastener(Clone)#1 RedSquare; hit fastener(Clone)#1 RedSquare; hit fastener(Clone)#1 RedSquare; "
		+ "hit fastener(Clone)#1 RedSquare; hit fastener(Clone)#1 RedSquare; wait 6; ";

	public Player(string save = "") {
		File.WriteAllText(SaveFile, save.Replace(' ', '\n'));
	}

	public static string ToLevel(int number) => ToPackMenu + $"click PackStart; wait 3.5; click btn_level(Clone)#{number}; wait 1.2; ";
	/// <summary>Fires the volley, takes that many stars, puts three pieces in the cup, loses the other two.</summary>
	public static string Pass(int stars) => Fire + string.Concat(Enumerable.Repeat("hit fastener(Clone)#1 Star; ", stars))
		+ "hit fastener(Clone)#1 Cup; hit fastener(Clone)#2 Cup; hit fastener(Clone)#3 Cup; "
		+ "hit fastener(Clone)#4 RedSquare; hit fastener(Clone)#4 RedSquare; wait 6; ";

	public string Play(string commands) {
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = folder,
		};
		start.Environment["PLAYERPREFS_FILE"] = SaveFile;
		using var game = Process.Start(start);
		game.StandardInput.Write(string.Join("\n", commands.Split(';').Select(c => c.Trim())) + "\n");
		game.StandardInput.Close();
		var errors = game.StandardError.ReadToEndAsync();
		var output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		Assert.Equal("", errors.Result);
		Assert.Equal(0, game.ExitCode);
		return output;
	}

	public string Saved(string key) =>
		File.ReadAllLines(SaveFile).FirstOrDefault(l => l.StartsWith(key + "="))?.Substring(key.Length + 1);

	/// <summary>The output without positions, each line's indent turned into " | ", for matching a tree at once.</summary>
	public static string Flat(string output) => Regex.Replace(Regex.Replace(output, @" @-?[\d.]+,-?[\d.]+", ""), @"\r?\n\s*", " | ");

	/// <summary>The pieces that a `show Shooter` listed, for each such show in turn.</summary>
	public static int[] Pieces(string output) => Regex.Matches(output, @"^Shooter @.*\n((?: .*\n)*)", RegexOptions.Multiline)
		.Select(m => Regex.Matches(m.Groups[1].Value, @"fastener\(Clone\)").Count).ToArray();
}
