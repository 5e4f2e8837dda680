// The host of the game in place of Unity: loads the scene, then takes one command a line from standard
// input and runs it; the screen is printed as text by "show".
using System;
using System.Linq;

var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (words.FirstOrDefault()) {
		case "press" when words.Length == 2: scene.Press(words[1]); break;
		case "tap" when words.Length > 1: scene.Tap(words.Skip(1).Select(Cell).ToArray()); break;
		case "slide" when words.Length == 2: scene.Slide(int.Parse(words[1])); break;
		case "info": scene.Info(); break;
		case "frames" when words.Length == 2: scene.Frames(int.Parse(words[1])); break;
		case "show": Console.Write(scene.Show()); break;
		case null: break;
		default: throw new FormatException();
		}
	} catch (FormatException) {
		Console.WriteLine("commands: press NAME | tap R,C [R,C ...] | slide N | info | frames N | show");
	}
}

static (int, int) Cell(string word) {
	var rowCol = word.Split(',');
	if (rowCol.Length != 2)
		throw new FormatException();
	return (int.Parse(rowCol[0]), int.Parse(rowCol[1]));
}
