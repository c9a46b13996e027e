using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays one section scene: the level file named first (section1.txt beside the program by
/// default), then a click for each "x,y,z" cell (left) or "-x,y,z" cell (right).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "section1.txt");
        GameObject player = Section.Player();
        LevelGenerator level = Section.Level(Path.GetFileNameWithoutExtension(path), File.ReadAllText(path), player);
        Host.Frame(Section.Step);
        foreach (string arg in args.Skip(1))
        {
            string cellText = arg.TrimStart('-');
            int[] cell = cellText.Split(',').Select(int.Parse).ToArray();
            GameObject target = level.levelArray[cell[0], cell[1], cell[2]];
            Section.Click(player, target, arg.StartsWith("-") ? 1 : 0);
            Cube cube = target.GetComponent<Cube>();
            string moving = string.Join(" ", level.levelArray.Cast<GameObject>().Where(g => g != null && g.GetComponent<MovingCube>() != null).Select(g => g.transform.position));
            Console.WriteLine("cell " + cellText + ": marked " + (cube != null && cube.GetClicked()) + "; moving cubes at " + moving);
        }
    }
}
