// AStar (src/files/Astar.cs), the path of the field's guide (FieldScene.CreateGuide, shown once the rewarded ad is watched).
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class AStarTests
{
	// 5×3, '#' is a wall
	static bool[] Map(params string[] rows)
	{
		// Cells go row by row, true where walkable; Create is given the width and height apart (5
		// and 3 here), so index y * 5 + x is cell (x, y).
		return rows.SelectMany(r => r.Select(c => c != '#')).ToArray();
	}

	[Fact]
	public void FindsThePathAroundAWall()
	{
		var path = new List<AStar.sPoint>();
		bool found = new AStar().Create(Map("..#..", "..#..", "....."), 0, 0, 4, 0, 5, 3, path);

		Assert.True(found);
		Assert.Equal(9, path.Count);   // the shortest way round: down 2, across 4, up 2
		// The list holds both ends (8 steps, 9 cells) and runs from (4, 0) back to (0, 0).
		Assert.Equal((4, 0), (path.First().x, path.First().y));
		Assert.Equal((0, 0), (path.Last().x, path.Last().y));
		Assert.Contains(path, p => p.x == 2 && p.y == 2);
		Assert.DoesNotContain(path, p => p.x == 2 && p.y < 2);
	}

	[Fact]
	public void AnswersFalseWhereTheGoalIsWalledIn()
	{
		var path = new List<AStar.sPoint>();
		// The walls at (3,0), (3,1) and (4,1) close (4,0) in from every side, diagonals included.
		Assert.False(new AStar().Create(Map("...#.", "...##", "....."), 0, 0, 4, 0, 5, 3, path));
		// A failed search leaves the list empty.
		Assert.Empty(path);
	}
}
