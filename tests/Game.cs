using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fallingblocksconsole.Tests
{
    /// <summary>
    /// Lays out Module1's own field and block as Main does, minus the prompts, so that tick and
    /// direction run on them as in the game.
    /// </summary>
    internal static class Game
    {
        private static FieldInfo Member(string name) =>
            typeof(Module1).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);

        public static Module1.block Block => (Module1.block)Member("block1").GetValue(null);

        public static Module1.@field Field => (Module1.@field)Member("field1").GetValue(null);

        public static int Score => (int)Member("score").GetValue(null);

        public static System.Timers.Timer Timer => (System.Timers.Timer)Member("sTimer").GetValue(null);

        public static void New(int width, int height, params string[] shape)
        {
            Member("score").SetValue(null, 0);
            Module1.block block = new Module1.block();
            block.array = Game.Shape(shape);
            Member("block1").SetValue(null, block);
            Module1.@field field = new Module1.@field();
            field.width = width;
            field.height = height;
            field.grid = new char[width + 1, height + 1];
            field.bordercreate();
            Member("field1").SetValue(null, field);
        }

        /// <summary>A 6x6 block array: rows top down, '1' for a filled cell.</summary>
        public static char[,] Shape(params string[] rows)
        {
            char[,] array = new char[6, 6];
            for (int i = 0; i < rows.Length; i++)
            {
                for (int j = 0; j < rows[i].Length; j++)
                {
                    if (rows[i][j] == '1')
                    {
                        array[j, i] = '1';
                    }
                }
            }
            return array;
        }

        /// <summary>Hands the key on as Main's loop does, then lets direction act on it.</summary>
        public static void Press(ConsoleKey key)
        {
            Member("keypressed").SetValue(null, key);
            Game.Output(Module1.direction);
        }

        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return writer.ToString();
        }
    }
}
