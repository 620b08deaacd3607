/*
 * Calls the block's contact, togrid and newblock and the field's clearrow directly on grids built
 * by Game.New, and checks their results cell by cell. The newblock test uses a flood fill to check
 * that each new piece is one 4-connected shape containing (2,2).
 */
using System.Collections.Generic;
using Xunit;

namespace fallingblocksconsole.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ContactFindsPlacedCellsOnlyDirectlyBelowTheBlockAndWithinTheField()
        {
            Game.New(4, 6, "1");
            Module1.block block = Game.Block;
            char[,] grid = Game.Field.grid;
            // Width 4 and height 6 give columns 0 to 4 with the floor in row 6. With the block
            // cell at (2,1) the cell below is empty; at (2,2) it is the placed cell.
            grid[2, 3] = '1';
            block.xpos = 2;
            block.ypos = 1;
            Assert.False(block.contact(grid, 4, 6));
            block.ypos = 2;
            Assert.True(block.contact(grid, 4, 6));
            // Past the last column the floor below is not looked at.
            block.xpos = 5;
            // Column 5 lies past column 4, and the cell below row 5 would be the floor.
            block.ypos = 5;
            Assert.False(block.contact(grid, 4, 6));
            Assert.False(block.gameover);
        }

        [Fact]
        public void TogridWritesNeitherTheFloorRowNorPastTheLastColumnNorAboveTheTop()
        {
            Game.New(4, 6, "11", "11");
            Module1.block block = Game.Block;
            // The 2 by 2 block covers columns 3 and 4 of rows 5 and 6; row 6 is the floor and must
            // keep its '0'.
            block.xpos = 3;
            block.ypos = 5;
            block.togrid(ref Game.Field.grid, 4, 6);
            Assert.Equal('1', Game.Field.grid[3, 5]);
            Assert.Equal('1', Game.Field.grid[4, 5]);
            Assert.Equal('0', Game.Field.grid[3, 6]);
            Assert.Equal('0', Game.Field.grid[4, 6]);
            // At ypos -1 the top half is above row 0, and only the bottom half can land in row 0.
            block.ypos = -1;
            block.togrid(ref Game.Field.grid, 4, 6);
            Assert.Equal('1', Game.Field.grid[3, 0]);
        }

        [Fact]
        public void NewblockGivesAFreshConnectedPieceAtTheTopLeft()
        {
            Module1.block block = new Module1.block();
            for (int run = 0; run < 200; run++)
            {
                block.array = Game.Shape("111111", "111111", "111111", "111111", "111111", "111111");
                // Moving the block away each run checks that newblock puts it back at 0,0.
                block.xpos = 4;
                block.ypos = 7;
                block.newblock();
                Assert.Equal(0, block.xpos);
                Assert.Equal(0, block.ypos);
                // Every filled cell is reached from (2,2) through filled 4-neighbours.
                bool[,] seen = new bool[6, 6];
                Stack<int[]> todo = new Stack<int[]>();
                // Depth-first search from (2,2). Cells off the array, already seen or not '1' are
                // dropped when popped.
                todo.Push(new[] { 2, 2 });
                int reached = 0;
                while (todo.Count > 0)
                {
                    int[] cell = todo.Pop();
                    int x = cell[0], y = cell[1];
                    if (x < 0 || y < 0 || x > 5 || y > 5 || seen[x, y] || block.array[x, y] != '1')
                    {
                        continue;
                    }
                    seen[x, y] = true;
                    reached++;
                    todo.Push(new[] { x - 1, y });
                    todo.Push(new[] { x + 1, y });
                    todo.Push(new[] { x, y - 1 });
                    todo.Push(new[] { x, y + 1 });
                }
                int filled = 0;
                foreach (char c in block.array)
                {
                    // Any non-null char counts, so a cell holding something other than '1' makes
                    // filled exceed reached.
                    filled += c == '\0' ? 0 : 1;
                }
                Assert.True(seen[2, 2]);
                Assert.Equal(filled, reached);
            }
        }

        [Fact]
        public void ClearrowEmptiesRowsFilledPastPercentfillShiftsTheRowsAboveAndCountsThem()
        {
            Game.New(10, 4);
            char[,] grid = Game.Field.grid;
            // Rows 1 and 3 hold 7 of width 10 (past 60%); row 2 holds 6 (not past it).
            for (int x = 0; x < 7; x++)
            {
                grid[x, 1] = '1';
                grid[x, 3] = '1';
                // Row 2 uses '2' so its cells can be told apart after they move down.
                grid[x, 2] = x < 6 ? '2' : '\0';
            }
            // Row 2's six cells are expected to end in row 3 with row 2 empty. So both full rows
            // are gone, the rows above moved down, and the floor row 4 stays.
            Assert.Equal(2, Game.Field.clearrow(60.0));
            for (int x = 0; x <= 10; x++)
            {
                Assert.Equal(x < 6 ? '2' : '\0', grid[x, 3]);
                Assert.Equal('\0', grid[x, 2]);
                Assert.Equal('0', grid[x, 4]);
            }
        }
    }
}
