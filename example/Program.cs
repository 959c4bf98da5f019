// The start: builds the scenes, loads the first one (Title, or the one named on the command line)
// and runs the frame loop on the commands typed on standard input.
using System;
using UnityEngine;

Shell.Start(args.Length > 0 ? args[0] : "Title");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
    Console.Write(Shell.Run(line));
