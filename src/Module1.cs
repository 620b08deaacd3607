/*
 * Runs a console falling-block game. Main asks for a field size and builds the field grid with a
 * row of '0' cells at the bottom, then starts a 2-second timer. Each tick drops the current block
 * one row and redraws; on landing it copies the block into the grid, spawns a new block and clears
 * rows. Between ticks Main reads keys and passes each one, through the static keypressed, to
 * direction, which moves or rotates the block, redraws and checks for landing. A grid or block
 * cell counts as filled when it holds a digit '0' to '9', tested with the Visual Basic Like
 * pattern "[0-9]"; empty cells are '\0'.
 */
using System;
using System.Timers;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace fallingblocksconsole
{
    [StandardModule]
    internal sealed class Module1
    {
        private static int speed;
        /// <summary>
        /// Row and column counters that togrid keeps here instead of in locals; field has its own
        /// private pair with the same names.
        /// </summary>
        private static int indexh;
        private static int indexw;
        /// <summary>
        /// The last key read by Main's loop; direction acts on this value instead of taking a
        /// parameter.
        /// </summary>
        private static ConsoleKey keypressed;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so tick and the key loop in
        /// Main both lock on this timer before they touch the same block, field and console.
        /// </summary>
        private static Timer sTimer = new Timer();
        private static char[,] grid = new char[2, 2];
        /// <summary>
        /// Row-clear threshold in percent, passed to clearrow; a row is cleared when its digit
        /// count divided by the field width exceeds 60 / 100.
        /// </summary>
        private static double percentfill = 60.0;
        private static Module1.block block1 = new Module1.block();
        private static Module1.@field field1 = new Module1.@field();
        /// <summary>
        /// Running total of the counts clearrow returns, added after a landing in tick and after
        /// each key in direction.
        /// </summary>
        private static int score = 0;

        [STAThread]
        public static void Main()
        {
            System.Console.WriteLine("welcome to falling blocks");
            System.Console.Write("how wide? ");
            Module1.field1.width = Conversions.ToInteger(System.Console.ReadLine());
            System.Console.Clear();
            System.Console.SetCursorPosition(0, 1);
            System.Console.Write("how high? ");
            Module1.field1.height = Conversions.ToInteger(System.Console.ReadLine());
            System.Console.SetCursorPosition(0, 1);
            System.Console.Write("width " + Conversions.ToString(Module1.field1.width) + "  height " + Conversions.ToString(Module1.field1.height));
            // The first block is made before the grid exists; newblock only fills the block's own
            // array and does not touch the field.
            Module1.block1.newblock();
            // Sizing with + 1 makes indices 0..width and 0..height valid; for height 10 the grid
            // has 11 rows, and row 10 becomes the border.
            Module1.field1.grid = new char[checked(Module1.field1.width + 1), checked(Module1.field1.height + 1)];
            System.Console.WriteLine();
            System.Console.WriteLine(" press any key to begin");
            System.Console.ReadKey();
            System.Console.Clear();
            Module1.sTimer.AutoReset = true;
            Module1.sTimer.Interval = 2000;
            Module1.sTimer.Elapsed += (sender, e) => { lock (Module1.sTimer) { Module1.tick(); } };
            Module1.sTimer.Start();
            // The border is written after Start, but Elapsed is first raised only once the 2000 ms
            // interval has passed.
            Module1.field1.bordercreate();
            // Each pass reads one key here and hands it to direction through keypressed, so every
            // key acts once and Escape is recognised at any press. Once tick has shown gameover and
            // stopped the timer, the next key ends the game.
            while ((Module1.keypressed = System.Console.ReadKey(true).Key) != ConsoleKey.Escape && Module1.sTimer.Enabled)
            {
                lock (Module1.sTimer)
                {
                    Module1.direction();
                    // A move or rotation can leave the block resting on a filled cell; it is then
                    // copied into the grid and replaced at once, without waiting for the next
                    // tick.
                    if (Module1.block1.contact(Module1.field1.grid, Module1.field1.width, Module1.field1.height))
                    {
                        Module1.block1.togrid(ref Module1.field1.grid, Module1.field1.width, Module1.field1.height);
                        Module1.block1.newblock();
                    }
                }
            }
        }

        public static void tick()
        {
            // The drop comes before the landing test, so the block is drawn in its new row and the
            // test looks at the row beneath that.
            Module1.block1.drop();
            System.Console.Clear();
            Module1.displayscore();
            Module1.field1.display();
            Module1.block1.display();
            if (Module1.block1.contact(Module1.field1.grid, Module1.field1.width, Module1.field1.height))
            {
                Module1.block1.togrid(ref Module1.field1.grid, Module1.field1.width, Module1.field1.height);
                Module1.block1.newblock();
                // Rows are cleared here only after a landing, and the returned count of cleared
                // rows is added; checked arithmetic throws on overflow instead of wrapping.
                Module1.score = checked(Module1.field1.clearrow(Module1.percentfill) + Module1.score);
                // A new block that already rests on placed cells lands at the top row, which sets
                // gameover before the next drop could take it into them.
                Module1.block1.contact(Module1.field1.grid, Module1.field1.width, Module1.field1.height);
                // The timer stops at gameover, so no later tick spawns a block or clears the message.
                if (Module1.block1.gameover)
                {
                    Module1.sTimer.Stop();
                    System.Console.SetCursorPosition(0, 0);
                    System.Console.Write("gameover");
                }
            }
        }

        /// <summary>
        /// Writes the score at column width + 1 of the top row, just past the field's last column,
        /// so it sits beside the field drawing.
        /// </summary>
        public static void displayscore()
        {
            System.Console.SetCursorPosition(checked(Module1.field1.width + 1), 0);
            System.Console.Write(Module1.score);
        }

        /// <summary>
        /// Applies one key: Left and Right move the block one column when the matching contact test
        /// allows it, Down and Up shift it one row with no bounds test, and Space rotates it. It
        /// then redraws the field and block, runs contact so gameover can be set, and adds any
        /// cleared rows to the score. Main repeats the contact test afterwards to decide on
        /// landing.
        /// </summary>
        public static void direction()
        {
            ConsoleKey key = Module1.keypressed;
            // Moves left are refused once any filled block cell is already at column 0 or less, or
            // has a placed cell just left of it.
            bool flag = key == ConsoleKey.LeftArrow & !Module1.block1.leftcontact(Module1.field1.width);
            if (flag)
            {
                Module1.block1.xpos = checked(Module1.block1.xpos - 1);
            }

            // Moves right are refused once any filled cell reaches column `width`, the last valid
            // grid index, or has a placed cell just right of it.
            bool flag2 = key == ConsoleKey.RightArrow & !Module1.block1.rightcontact(Module1.field1.width);
            if (flag2)
            {
                Module1.block1.xpos = checked(Module1.block1.xpos + 1);
            }

            // Down and Up change ypos with no check, so Up can lift the block above row 0; display
            // and contact skip block rows that are then above the grid.
            bool flag3 = key == ConsoleKey.DownArrow;
            if (flag3)
            {
                Module1.block1.ypos = checked(Module1.block1.ypos + 1);
            }

            bool flag4 = key == ConsoleKey.UpArrow;
            if (flag4)
            {
                Module1.block1.ypos = checked(Module1.block1.ypos - 1);
            }

            bool flag5 = key == ConsoleKey.Spacebar;
            if (flag5)
            {
                Module1.block1.rotatecw();
            }

            System.Console.Clear();
            Module1.field1.display();
            Module1.block1.display();
            // The result is not used here; the call still sets gameover if the block touches a
            // filled cell while ypos is 0.
            Module1.block1.contact(Module1.field1.grid, Module1.field1.width, Module1.field1.height);
            // A landing handled in Main's loop does not clear rows itself; those rows are cleared
            // by this call on the next key, or by tick after its next landing.
            Module1.score = checked(Module1.field1.clearrow(Module1.percentfill) + Module1.score);
        }

        /// <summary>
        /// A falling piece held as a (width + 1) by (height + 1) char array placed at (xpos, ypos),
        /// where array[j, i] maps to field column xpos + j and row ypos + i. Its contact tests read
        /// the field through Module1.field1.
        /// </summary>
        public class block
        {
            /// <summary>
            /// The array is 6 by 6 (indices 0..5) and blockrandom is true, so newblock builds
            /// random connected shapes rather than the four fixed ones.
            /// </summary>
            public block()
            {
                this.width = 5;
                this.height = 5;
                this.array = new char[checked(this.width + 1), checked(this.height + 1)];
                this.gameover = false;
                this.blockrandom = true;
                this.blockcount = 1;
            }

            /// <summary>
            /// Returns true at the first filled cell that sits at field column 0 or less, or has a
            /// placed digit just to its left. Every cell is scanned, so the answer covers the whole
            /// shape.
            /// </summary>
            public bool leftcontact(int gridwidth)
            {
                bool result = false;
                int num = this.height;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    int num2 = this.width;
                    for (int j = 0; j <= num2; j = checked(j + 1))
                    {
                        bool flag = Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                        if (flag)
                        {
                            bool flag2 = checked(this.xpos + j) <= 0;
                            if (flag2)
                            {
                                return true;
                            }
                            // A placed digit just left of the cell blocks the move too. Cells outside
                            // the field's rows, or past its last column after a turn, are skipped.
                            bool flag3 = checked((this.xpos + j <= gridwidth + 1) & (this.ypos + i >= 0) & (this.ypos + i <= Module1.field1.height));
                            // The edge test above has already returned for xpos + j <= 0, so the
                            // column read here is at least 0. Example: xpos 3 and j 1 read field
                            // column 3 in row ypos + i.
                            if (flag3 && Operators.LikeString(Conversions.ToString(Module1.field1.grid[checked(this.xpos + j - 1), checked(this.ypos + i)]), "[0-9]", CompareMethod.Binary))
                            {
                                return true;
                            }
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Mirror of leftcontact: true when any filled cell is at column gridwidth or beyond,
            /// or has a placed digit at column xpos + j + 1.
            /// </summary>
            public bool rightcontact(int gridwidth)
            {
                bool result = false;
                int num = this.height;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    int num2 = this.width;
                    for (int j = 0; j <= num2; j = checked(j + 1))
                    {
                        bool flag = Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                        if (flag)
                        {
                            bool flag2 = checked(this.xpos + j) >= gridwidth;
                            if (flag2)
                            {
                                return true;
                            }
                            // A placed digit just right of the cell blocks the move too. Cells outside
                            // the field's rows are skipped.
                            bool flag3 = checked((this.ypos + i >= 0) & (this.ypos + i <= Module1.field1.height));
                            // The edge test above keeps xpos + j below gridwidth, so xpos + j + 1
                            // is at most gridwidth, the last column index.
                            if (flag3 && Operators.LikeString(Conversions.ToString(Module1.field1.grid[checked(this.xpos + j + 1), checked(this.ypos + i)]), "[0-9]", CompareMethod.Binary))
                            {
                                return true;
                            }
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Reports whether any filled block cell has a digit directly beneath it in grid. The
            /// '0' border row at gheight counts, so a block on the floor also lands. Example: with
            /// gheight 10, a filled cell at array row 3 and ypos 6 looks at grid row 10 and returns
            /// true. Returns false when nothing lies under any cell.
            /// </summary>
            public bool contact(char[,] grid, int gwidth, int gheight)
            {
                int num = this.height;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    int num2 = this.width;
                    for (int j = 0; j <= num2; j = checked(j + 1))
                    {
                        bool flag = Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                        if (flag)
                        {
                            // The bounds use <= because the grid's last indices are gwidth and
                            // gheight. The +1 looks one row below the block cell, which is above the
                            // grid while Up has moved the block over the top.
                            bool flag2 = checked((this.xpos + j <= gwidth) & (this.ypos + i + 1 >= 0) & (this.ypos + i + 1 <= gheight));
                            if (flag2)
                            {
                                bool flag3 = Operators.LikeString(Conversions.ToString(grid[checked(this.xpos + j), checked(this.ypos + i + 1)]), "[0-9]", CompareMethod.Binary);
                                if (flag3)
                                {
                                    // gameover is set only when contact is found while the block
                                    // is still at ypos 0, where newblock places every new block.
                                    bool flag4 = this.ypos == 0;
                                    if (flag4)
                                    {
                                        this.gameover = true;
                                    }

                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Moves the block down one row with no test; tick relies on the contact test after
            /// drawing to stop it.
            /// </summary>
            public void drop()
            {
                this.ypos = checked(this.ypos + 1);
            }

            /// <summary>
            /// This copies the block's digit cells into the field at the block's offset. Rows above
            /// the top and rows at gheight or beyond are not written, so the border row is never
            /// overwritten. It uses Module1's shared indexh and indexw as loop counters.
            /// </summary>
            public void togrid(ref char[,] garray, int gwidth, int gheight)
            {
                int num = this.height;
                Module1.indexh = 0;
                while (Module1.indexh <= num)
                {
                    int num2 = this.width;
                    Module1.indexw = 0;
                    while (Module1.indexw <= num2)
                    {
                        bool flag = Operators.LikeString(Conversions.ToString(this.array[Module1.indexw, Module1.indexh]), "[0-9]", CompareMethod.Binary);
                        if (flag)
                        {
                            // Example: gheight 10, ypos 8 and a filled cell at array row 2 give
                            // field row 10, which is not below 10 and so is not written.
                            bool flag2 = checked((Module1.indexh + this.ypos >= 0) & (Module1.indexh + this.ypos < gheight) & (Module1.indexw + this.xpos < checked(gwidth + 1)));
                            if (flag2)
                            {
                                garray[checked(Module1.indexw + this.xpos), checked(Module1.indexh + this.ypos)] = this.array[Module1.indexw, Module1.indexh];
                            }
                        }
                        Module1.indexw = checked(Module1.indexw + 1);
                    }
                    Module1.indexh = checked(Module1.indexh + 1);
                }
            }

            /// <summary>
            /// Resets the block to (0, 0) and builds a fresh empty array so no cells carry over. It
            /// then fills the array either with a fixed shape chosen by shape (0..3) or, when
            /// blockrandom is true, with a random connected shape around (2, 2). r and r2 are
            /// created on first use and kept afterwards.
            /// </summary>
            public void newblock()
            {
                this.xpos = 0;
                this.ypos = 0;
                this.blockcount = checked(this.blockcount + 1);
                int lowerbound = 0;
                int upperbound = 3;
                if (this.r == null)
                {
                    this.r = new Random();
                }
                // Random.Next excludes its upper bound, so passing upperbound + 1 gives shape
                // values 0 to 3.
                int shape = this.r.Next(lowerbound, checked(upperbound + 1));
                if (this.r2 == null)
                {
                    this.r2 = new Random();
                }
                int num4 = this.r2.Next(0, 2);
                this.array = new char[checked(this.width + 1), checked(this.height + 1)];
                // The fixed shapes are used only when blockrandom is false; otherwise the
                // random-shape branch below runs.
                bool flag = !this.blockrandom;
                if (flag)
                {
                    switch (shape)
                    {
                        case 0:
                            {
                                this.array[0, 2] = '1';
                                this.array[0, 1] = '1';
                                this.array[1, 2] = '1';
                                this.array[1, 3] = '1';
                                break;
                            }
                        case 1:
                            {
                                this.array[1, 2] = '1';
                                this.array[1, 1] = '1';
                                this.array[0, 2] = '1';
                                this.array[0, 3] = '1';
                                break;
                            }
                        case 2:
                            {
                                this.array[0, 2] = '1';
                                this.array[0, 1] = '1';
                                this.array[1, 1] = '1';
                                this.array[1, 1] = '1';
                                break;
                            }
                        case 3:
                            {
                                // Case 3 is a vertical line of four cells in column 3, rows 1 to
                                // 4.
                                this.array[3, 1] = '1';
                                this.array[3, 2] = '1';
                                this.array[3, 3] = '1';
                                this.array[3, 4] = '1';
                                break;
                            }
                        }
                }
                else
                {
                    // connected marks the cells joined to the centre (2,2). Only connected cells
                    // survive, so a random piece is always one 4-connected group containing (2,2).
                    bool[,] connected = new bool[checked(this.width + 1), checked(this.height + 1)];
                    int num5 = this.height;
                    for (int i = 0; i <= num5; i = checked(i + 1))
                    {
                        int num6 = this.width;
                        for (int j = 0; j <= num6; j = checked(j + 1))
                        {
                            connected[j, i] = false;
                        }
                    }
                    connected[2, 2] = true;
                    int num7 = this.height;
                    for (int k = 0; k <= num7; k = checked(k + 1))
                    {
                        int num8 = this.width;
                        for (int l = 0; l <= num8; l = checked(l + 1))
                        {
                            // Each cell gets a digit with a chance of 1 in 3, since Next(0, 3)
                            // returns 0, 1 or 2.
                            bool flag2 = this.r2.Next(0, 3) == 0;
                            if (flag2)
                            {
                                this.array[l, k] = '1';
                            }
                        }
                    }
                    // The centre is always filled, so the connected group has a seed and the piece
                    // is never empty.
                    this.array[2, 2] = '1';
                    // The number of flood passes is round(width / 2) + 1, because m runs 0..lastpass
                    // inclusive. Math.Round rounds half to even, so for width 5, round(2.5) is 2
                    // and there are 3 passes. The passes limit how far from the centre a
                    // connection can spread.
                    double lastpass = Math.Round(this.width / 2.0);
                    int m = 0;
                    while (m <= lastpass)
                    {
                        int num10 = this.height;
                        for (int i = 0; i <= num10; i = checked(i + 1))
                        {
                            int num11 = this.width;
                            for (int j = 0; j <= num11; j = checked(j + 1))
                            {
                                // A digit cell joins the group when any of its four neighbours is
                                // already marked; the bounds tests keep each neighbour index
                                // inside the array. The scan runs top to bottom and left to right,
                                // so within one pass a mark can travel several cells right or
                                // down, but only one cell left or up.
                                bool flag3 = j != 0;
                                if (flag3)
                                {
                                    bool flag4 = connected[checked(j - 1), i] & Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                                    if (flag4)
                                    {
                                        connected[j, i] = true;
                                    }
                                }
                                bool flag5 = j != this.width;
                                if (flag5)
                                {
                                    bool flag6 = connected[checked(j + 1), i] & Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                                    if (flag6)
                                    {
                                        connected[j, i] = true;
                                    }
                                }
                                bool flag7 = i != 0;
                                if (flag7)
                                {
                                    bool flag8 = connected[j, checked(i - 1)] & Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                                    if (flag8)
                                    {
                                        connected[j, i] = true;
                                    }
                                }
                                bool flag9 = i != this.height;
                                if (flag9)
                                {
                                    bool flag10 = connected[j, checked(i + 1)] & Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                                    if (flag10)
                                    {
                                        connected[j, i] = true;
                                    }
                                }
                            }
                        }
                        m = checked(m + 1);
                    }
                    int num13 = this.height;
                    for (int i = 0; i <= num13; i = checked(i + 1))
                    {
                        int num15 = this.width;
                        for (int j = 0; j <= num15; j = checked(j + 1))
                        {
                            // Cells never reached by the passes are emptied, so a digit that is
                            // cut off from the centre, or too far away for the passes to reach, is
                            // dropped.
                            bool flag11 = !connected[j, i];
                            if (flag11)
                            {
                                this.array[j, i] = '\0';
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Draws each filled cell at its field position on the console. Cells with a negative
            /// column or row are skipped, so a block lifted above the top never passes negative
            /// coordinates to SetCursorPosition.
            /// </summary>
            public void display()
            {
                int num = this.height;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    int num2 = this.width;
                    for (int j = 0; j <= num2; j = checked(j + 1))
                    {
                        bool flag = Operators.LikeString(Conversions.ToString(this.array[j, i]), "[0-9]", CompareMethod.Binary);
                        if (flag)
                        {
                            bool flag2 = checked((this.xpos + j >= 0) & (this.ypos + i >= 0));
                            if (flag2)
                            {
                                System.Console.SetCursorPosition(checked(this.xpos + j), checked(this.ypos + i));
                                System.Console.Write(this.array[j, i]);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Turns the shape a quarter turn clockwise on screen by building a new array where
            /// new[height - i, j] = old[j, i]. Example with height 5: the cell at column 0, row 2
            /// moves to column 3, row 0. The index ranges fit only because width and height are
            /// equal, as the constructor sets them.
            /// </summary>
            public void rotatecw()
            {
                // A negative xpos is set to 0 before rotating; this acts on Module1.block1, the
                // only block the program creates.
                bool flag = Module1.block1.xpos < 0;
                if (flag)
                {
                    Module1.block1.xpos = 0;
                }
                char[,] array = new char[checked(this.width + 1), checked(this.height + 1)];
                int num = this.height;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    int num2 = this.width;
                    for (int j = 0; j <= num2; j = checked(j + 1))
                    {
                        array[checked(this.height - i), j] = this.array[j, i];
                    }
                }
                this.array = array;
            }

            /// <summary>
            /// Last index of array in each direction rather than a cell count; 5 means 6 cells.
            /// </summary>
            public int width;
            public int height;
            /// <summary>
            /// Field column and row of array[0, 0]; they go negative when Up lifts the block over
            /// the top.
            /// </summary>
            public int xpos;
            public int ypos;
            public char[,] array;
            /// <summary>
            /// Set by contact and read by tick, which stops the timer when it is true.
            /// </summary>
            public bool gameover;
            public bool blockrandom;
            private int blockcount;
            private Random r;
            private Random r2;
        }

        /// <summary>
        /// The playing area: grid holds placed digit cells, indexed grid[column, row] over 0..width
        /// and 0..height, with row height filled by bordercreate. Main allocates grid, and the
        /// block methods read and write it directly.
        /// </summary>
        public class @field
        {
            /// <summary>
            /// Scans rows 0 to height - 1 from top to bottom and clears each row whose digit count
            /// divided by width is above percentfill / 100, then moves every row above it down one.
            /// It returns how many rows were cleared. Example: width 10 gives 11 columns; with
            /// percentfill 60 a row needs 7 digits, since 7 / 10 = 0.7 exceeds 0.6 and 6 / 10 does
            /// not.
            /// </summary>
            public int clearrow(double percentfill)
            {
                int result = 0;
                int num = 0;
                int filled = 0;
                Module1.@field @field = this;
                // The border row at index height is left out, so its '0' cells are never counted
                // or cleared.
                int num3 = checked(this.height - 1);
                @field.indexh = 0;
                while (@field.indexh <= num3)
                {
                    filled = 0;
                    Module1.@field @field2 = this;
                    int num4 = this.width;
                    @field2.indexw = 0;
                    while (@field2.indexw <= num4)
                    {
                        bool flag = Operators.LikeString(Conversions.ToString(this.grid[@field2.indexw, @field.indexh]), "[0-9]", CompareMethod.Binary);
                        if (flag)
                        {
                            filled = checked(filled + 1);
                        }
                        @field2.indexw = checked(@field2.indexw + 1);
                    }
                    bool flag2 = (double)filled / this.width > percentfill / 100.0;
                    if (flag2)
                    {
                        Module1.@field @field3 = this;
                        int num5 = this.width;
                        @field3.indexw = 0;
                        while (@field3.indexw <= num5)
                        {
                            this.grid[@field3.indexw, @field.indexh] = '\0';
                            @field3.indexw = checked(@field3.indexw + 1);
                        }
                        result = checked(result + 1);
                        // Copying runs from the cleared row upward, each row taking the one above
                        // it, so each row is read before it is overwritten. Example: clearing row
                        // 5 copies row 4 into 5, then row 3 into 4, and so on up to row 0 into 1.
                        // The scan then goes on to the next row below.
                        int num6 = checked(@field.indexh - 1);
                        num = 0;
                        while (num <= num6)
                        {
                            Module1.@field @field4 = this;
                            int num7 = this.width;
                            @field4.indexw = 0;
                            while (@field4.indexw <= num7)
                            {
                                this.grid[@field4.indexw, checked(@field.indexh - num)] = this.grid[@field4.indexw, checked(checked(@field.indexh - num) - 1)];
                                @field4.indexw = checked(@field4.indexw + 1);
                            }
                            num = checked(num + 1);
                        }
                    }
                    filled = 0;
                    @field.indexh = checked(@field.indexh + 1);
                }
                return result;
            }

            /// <summary>
            /// Prints the grid from the top-left corner, row by row including the border row. Each
            /// digit cell is written as itself and any other cell as a space, so empty cells also
            /// erase what was drawn there before.
            /// </summary>
            public void display()
            {
                System.Console.SetCursorPosition(0, 0);
                this.indexh = 0;
                int num = this.height;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    this.indexw = 0;
                    int num2 = this.width;
                    for (int j = 0; j <= num2; j = checked(j + 1))
                    {
                        System.Console.Write(Operators.LikeString(Conversions.ToString(this.grid[j, i]), "[0-9]", CompareMethod.Binary) ? this.grid[j, i] : ' ');
                    }
                    System.Console.WriteLine();
                }
            }

            /// <summary>
            /// Writes '0' into every column of the bottom row. Since '0' passes the digit test,
            /// contact treats this row as the floor that blocks land on, and togrid never writes
            /// into it.
            /// </summary>
            public void bordercreate()
            {
                this.indexw = 0;
                int num = this.width;
                for (int i = 0; i <= num; i = checked(i + 1))
                {
                    this.grid[i, this.height] = '0';
                }
            }

            private int indexh;
            private int indexw;
            /// <summary>
            /// Allocated by Main as (width + 1) by (height + 1); its empty cells are '\0'.
            /// </summary>
            public char[,] grid;
            public int height;
            public int width;
        }
    }
}
