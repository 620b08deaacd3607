/*
 * Drives Module1's tick and key handling through the Game helper on small hand-built fields. It
 * checks block position, cells copied into the grid, score and printed screen. Each test starts
 * with Game.New, which replaces the shared static block, field and score.
 */
using System;
using Xunit;

namespace fallingblocksconsole.Tests
{
    public class JobTests
    {
        [Fact]
        public void TickDropsTheBlockARowAndRedrawsScoreFieldAndBlock()
        {
            // Width 3 gives grid columns 0 to 3, and height 4 puts the floor in row 4. The
            // expected text is score 0, then rows 0 to 4 of four columns with the floor as 0000,
            // then the block cell.
            Game.New(3, 4, "1");
            Game.Field.grid[1, 3] = '1';
            Game.Block.xpos = 2;
            string output = Game.Output(Module1.tick);
            Assert.Equal(1, Game.Block.ypos);
            // Each empty cell takes one blank column, so the placed cell stays in its column.
            Assert.Equal("0    \n    \n    \n 1  \n0000\n1", output.Replace("\r", ""));
        }

        [Fact]
        public void ArrowKeysMoveTheBlockOncePerPressWithinTheWallsAndPlacedCells()
        {
            // The cells in array columns 0 and 5 put the right cell in column 6, the last grid
            // column, once xpos is 1.
            Game.New(6, 10, "1    1");
            Game.Press(ConsoleKey.LeftArrow);
            Assert.Equal(0, Game.Block.xpos);
            Game.Press(ConsoleKey.RightArrow);
            Assert.Equal(1, Game.Block.xpos);
            Game.Press(ConsoleKey.RightArrow);
            Assert.Equal(1, Game.Block.xpos);
            Game.Press(ConsoleKey.DownArrow);
            Game.Press(ConsoleKey.DownArrow);
            Game.Press(ConsoleKey.UpArrow);
            Assert.Equal(1, Game.Block.ypos);
            // Placed cells just beside the block stop it as the walls do.
            Game.Block.array = Game.Shape(" 1  1");
            // At xpos 1 the new shape fills grid columns 2 and 5 of row 1, right beside these two
            // cells.
            Game.Field.grid[1, 1] = '1';
            Game.Field.grid[6, 1] = '1';
            Game.Press(ConsoleKey.LeftArrow);
            Assert.Equal(1, Game.Block.xpos);
            Game.Press(ConsoleKey.RightArrow);
            Assert.Equal(1, Game.Block.xpos);
            // Up may take the block over the top without ending the game.
            Game.Press(ConsoleKey.UpArrow);
            Game.Press(ConsoleKey.UpArrow);
            Game.Press(ConsoleKey.UpArrow);
            Assert.Equal(-2, Game.Block.ypos);
        }

        [Fact]
        public void SpaceTurnsTheBlockClockwise()
        {
            Game.New(10, 10, " 1", " 1", " 11");
            Game.Block.xpos = -1;
            Game.Press(ConsoleKey.Spacebar);
            Assert.Equal(Game.Shape("", "   111", "   1"), Game.Block.array);
            Assert.Equal(0, Game.Block.xpos);
        }

        [Fact]
        public void ALandedBlockIsCopiedIntoTheFieldAndANewOneStartsTopLeft()
        {
            // Cells at array (2,2) and (3,2) start in row 6 at columns 3 and 4, and one drop sets
            // them on the floor in row 8.
            Game.New(6, 8, "", "", "  11");
            Game.Block.xpos = 1;
            Game.Block.ypos = 4;
            Game.Output(Module1.tick);
            Assert.Equal('1', Game.Field.grid[3, 7]);
            Assert.Equal('1', Game.Field.grid[4, 7]);
            Assert.Equal(0, Game.Block.xpos);
            Assert.Equal(0, Game.Block.ypos);
            Assert.Equal('1', Game.Block.array[2, 2]);
            Assert.False(Game.Block.gameover);
        }

        [Fact]
        public void AFilledRowIsClearedAndScored()
        {
            // The block cell lands in row 3 at column 2, beside the two placed cells; the cell at
            // column 4 of row 2 then moves into the cleared row 3.
            Game.New(4, 4, "", "", "1");
            Game.Field.grid[0, 3] = '1';
            Game.Field.grid[1, 3] = '1';
            Game.Field.grid[4, 2] = '1';
            Game.Block.xpos = 2;
            Game.Output(Module1.tick);
            Assert.Equal(1, Game.Score);
            Assert.Equal('\0', Game.Field.grid[0, 3]);
            Assert.Equal('1', Game.Field.grid[4, 3]);
            Assert.Equal('0', Game.Field.grid[0, 4]);
        }

        [Fact]
        public void ABlockThatLandsAtTheTopShowsGameover()
        {
            Game.New(6, 6, "", "", "  1");
            Game.Field.grid[2, 3] = '1';
            Game.Block.ypos = -1;
            // Started here so that Enabled being false afterwards shows the landing stopped it.
            Game.Timer.Start();
            string output = Game.Output(Module1.tick);
            Assert.True(Game.Block.gameover);
            Assert.EndsWith("gameover", output);
            // No later tick spawns a block or clears the message.
            Assert.False(Game.Timer.Enabled);
            // A new block that already rests on placed cells is gameover before the next drop.
            Game.New(6, 6, "1");
            Game.Field.grid[2, 3] = '1';
            // The one-cell block lands on the floor in row 6. The next block starts at 0,0 with
            // array cell (2,2) filled, which sits right on grid[2,3].
            Game.Block.ypos = 4;
            Game.Output(Module1.tick);
            Assert.True(Game.Block.gameover);
        }
    }
}
