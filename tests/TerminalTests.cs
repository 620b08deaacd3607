/*
 * Starts the built program as its own process, either under mono directly or inside a
 * pseudo-terminal made by script, then types sizes and keys and reads what it prints. One test
 * instead calls Main in-process with a swapped Console.In. A background reader thread and the Type
 * helper share the screen buffer under its lock. The reader answers the program's cursor-position
 * queries as they appear.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace fallingblocksconsole.Tests
{
    /// <summary>
    /// Runs the built program as a user would: its own process, with the sizes typed in.
    /// </summary>
    public class TerminalTests
    {
        /// <summary>
        /// The path of the assembly holding Module1, handed to mono as the program to run.
        /// </summary>
        private static readonly string Program = typeof(Module1).Assembly.Location;

        [Fact]
        public void StartAsksForTheSizesAndShowsThem()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Program + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            using (Process game = Process.Start(start))
            {
                // Both sizes are written before anything is read, so the program finds them
                // waiting at its prompts.
                game.StandardInput.Write("10\n12\n");
                game.StandardInput.Flush();
                string text = game.StandardOutput.ReadLine();
                Assert.Equal("welcome to falling blocks", text);
                text = game.StandardOutput.ReadLine();
                // Killed before asserting because the game goes on waiting for a key. The prompts
                // and printed sizes arrive as one line.
                game.Kill();
                Assert.Equal("how wide? how high? width 10  height 12", text);
            }
        }

        [Fact]
        public void StartEndsOnASizeThatIsNotANumber()
        {
            TextReader input = Console.In;
            Console.SetIn(new StringReader("wide\n"));
            try
            {
                // Only a word is given for the width, so Main must throw at the first size.
                // Game.Output keeps the prompt text out of the test output.
                Game.Output(() => Assert.Throws<InvalidCastException>(() => Module1.Main()));
            }
            finally
            {
                // Restored so later tests that read Console.In see the real input.
                Console.SetIn(input);
            }
        }

        /// <summary>
        /// script gives the game a terminal of 80 by 30; the test answers its cursor-position
        /// queries as a terminal would. One arrow press then Escape must end the game.
        /// </summary>
        [Fact]
        public void EscapeEndsTheGameAfterAnyKey()
        {
            ProcessStartInfo start = new ProcessStartInfo("script",
                "-qec \"stty cols 80 rows 30; exec mono '" + Program + "'\" /dev/null");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["TERM"] = "xterm";
            StringBuilder screen = new StringBuilder();
            using (Process game = Process.Start(start))
            {
                Thread reader = new Thread(() =>
                {
                    char[] buffer = new char[4096];
                    int answered = 0, count;
                    while ((count = game.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        lock (screen)
                        {
                            string text = screen.Append(buffer, 0, count).ToString();
                            // Counts every ESC [6n query in all output so far. Because answered
                            // remembers how many were replied to, each query gets exactly one ESC
                            // [1;1R, reporting the cursor at row 1, column 1.
                            int asked = text.Split(new[] { "\u001b[6n" }, StringSplitOptions.None).Length - 1;
                            for (; answered < asked; answered++)
                            {
                                game.StandardInput.Write("\u001b[1;1R");
                            }
                            game.StandardInput.Flush();
                        }
                    }
                });
                // As a background thread it does not keep the test process alive if the game's
                // output never closes.
                reader.IsBackground = true;
                reader.Start();
                try
                {
                    // After the first prompt Mono asks the terminal twice where the cursor is; the
                    // width is typed once those answers are in.
                    Type(game, screen, "how wide? \u001b[?1h\u001b=\u001b[6n\u001b[6n", "10\r");
                    Type(game, screen, "how high?", "12\r");
                    Type(game, screen, "press any key", "x");
                    // The pauses let the game take each key on its own before the next arrives.
                    Thread.Sleep(500);
                    // ESC O C is the right arrow in application cursor-key mode, which the ESC
                    // [?1h seen earlier switched on. An empty prompt matches at once.
                    Type(game, screen, "", "\u001bOC");
                    Thread.Sleep(500);
                    Type(game, screen, "", "\u001b");
                    Assert.True(game.WaitForExit(15000), "the game did not end on Escape");
                }
                finally
                {
                    if (!game.HasExited)
                    {
                        game.Kill();
                    }
                }
            }
        }

        private static void Type(Process game, StringBuilder screen, string prompt, string keys)
        {
            // Polls every 50 ms for the prompt anywhere in the text seen so far, writing the keys
            // under the reader's lock. The assertion fails after about 15 seconds.
            for (int waited = 0; ; waited += 50)
            {
                lock (screen)
                {
                    if (screen.ToString().Contains(prompt))
                    {
                        game.StandardInput.Write(keys);
                        game.StandardInput.Flush();
                        return;
                    }
                }
                Assert.True(waited < 15000, "no prompt: " + prompt);
                Thread.Sleep(50);
            }
        }
    }
}
