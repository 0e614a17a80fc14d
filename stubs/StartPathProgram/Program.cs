// Stand-in for the application that the updater serves: the program that startPath (src/UpdateForm.cs)
// names beside Update.exe and that the 完成 button starts. That application is not in this repository;
// this one only shows that it was started, by a line on its output and a file started.txt beside itself.
using System;
using System.IO;
using System.Reflection;

namespace StartPathProgram
{
    static class Program
    {
        static void Main()
        {
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            File.WriteAllText(Path.Combine(directory, "started.txt"), "started by the updater");
            Console.WriteLine("started by the updater");
        }
    }
}
