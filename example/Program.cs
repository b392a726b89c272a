/*
 * The host's part, which Unity does in a game: the editor and the spreadsheet add-on are placed in
 * the scene over the example database, and each line of standard input is a command sent through
 * the engine stand-in (see Host).
 */
using System;
using BansheeGz.BGDatabase;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        /// <summary>A new scene: the example database, the editor and the add-on, and a first Repaint.</summary>
        public static BGRuntimeDatabaseEditor Start()
        {
            StandInEngine.Reset();
            BGRepo.I = ExampleDatabase.Build();
            var editor = new GameObject("Database editor").AddComponent<BGRuntimeDatabaseEditor>();
            new GameObject("Excel").AddComponent<BGExcelImportGo>();
            IntegrationExcelImportExport.Inited = false;
            Host.Repaint();
            return editor;
        }

        public static void Main()
        {
            Start();
            var host = new Host(Console.Out);
            Console.WriteLine("Ready. Commands: " + Host.Commands);
            string line;
            while ((line = Console.ReadLine()) != null) host.Execute(line);
        }
    }
}
