using System;
using UnityEngine;

// The start: builds the scene, then reads commands from standard input until its end, each followed by
// one frame of 0.1 s, and prints the board after each.
var scene = new Scene();
Console.WriteLine("board back mesh: {0} vertices", scene.Grid.GridBack.GetComponent<MeshFilter>().mesh.vertices.Length);
Console.Write(scene.Board());
string line;
while ((line = Console.ReadLine()) != null) {
	if (scene.Do(line)) {
		Console.Write(scene.Board());
	} else {
		Console.WriteLine(Scene.Usage);
	}
}
