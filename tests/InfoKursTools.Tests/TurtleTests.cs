/*
 * Checks Turtle by drawing on a control and reading pixels back through DrawToBitmap. It covers
 * moves and turns, drawing only with the pen down, angle wrapping, Clear, the turtle figure and
 * drawing after a resize. The tests expect angle 0 to point right and TurnRight to turn toward
 * larger Y.
 */
using System;
using System.Drawing;
using Xunit;

namespace InfoKursTools.Tests
{
	public class TurtleTests
	{
		#region Helpers
		/// <summary>
		/// At 300 by 300 the middle used by GoToMiddle is (150, 150).
		/// </summary>
		private static Turtle NewTurtle()
		{
			Turtle turtle = new Turtle();
			turtle.Size = new Size(300, 300);
			turtle.BackColor = Color.White;
			return turtle;
		}

		/// <summary>
		/// Reads the colours of the given points from the picture the turtle paints.
		/// </summary>
		private static Color[] Pixels(Turtle turtle, params Point[] points)
		{
			using (Bitmap picture = new Bitmap(turtle.Width, turtle.Height))
			{
				turtle.DrawToBitmap(picture, new Rectangle(0, 0, turtle.Width, turtle.Height));
				return Array.ConvertAll(points, p => Color.FromArgb(picture.GetPixel(p.X, p.Y).ToArgb()));
			}
		}

		private static void AllAre(Color expected, Color[] pixels)
		{
			Assert.All(pixels, c => Assert.Equal(expected.ToArgb(), c.ToArgb()));
		}
		#endregion

		[Fact]
		public void GoForwardAndTurnRightDrawTheSquareAndCloseItAtItsStart()
		{
			Turtle turtle = NewTurtle();
			turtle.HideTurtle();
			turtle.GoToMiddle();
			for (int i = 0; i < 4; i++)
			{
				turtle.GoForward(80);
				turtle.TurnRight(90);
			}
			// The sides run right, down, left and up between (150,150), (230,150), (230,230) and
			// (150,230). The pixel just left of the left side, (149,190), stays white.
			Assert.Equal(new Point(150, 150), new Point(turtle.X, turtle.Y));
			AllAre(Color.Black, Pixels(turtle, new Point(190, 150), new Point(230, 190), new Point(190, 230), new Point(150, 190)));
			AllAre(Color.White, Pixels(turtle, new Point(190, 190), new Point(149, 190)));

			turtle.SetPenUp();
			turtle.GoForward(50);
			turtle.GoBackwards(100);
			// With the pen up, forward 50 reaches (200,150) and back 100 reaches (100,150). Four
			// 90 degree turns leave the angle at a multiple of 360.
			Assert.Equal(new Point(100, 150), new Point(turtle.X, turtle.Y));
			Assert.Equal(0, turtle.Angle % 360);
			AllAre(Color.White, Pixels(turtle, new Point(105, 150), new Point(145, 150)));

			turtle.SetPenDown();
			turtle.GoBackwards(90);
			Assert.Equal(new Point(10, 150), new Point(turtle.X, turtle.Y));
			AllAre(Color.Black, Pixels(turtle, new Point(50, 150)));
		}

		[Fact]
		public void GoToAndTheXAndYSettersDrawOnlyWithThePenDown()
		{
			Turtle turtle = NewTurtle();
			turtle.HideTurtle();
			turtle.SetPenUp();
			turtle.GoTo(20, 20);
			turtle.SetPenDown();
			turtle.X = 120;
			turtle.Y = 60;
			turtle.GoTo(new Point(200, 60));
			Assert.Equal(new Point(200, 60), new Point(turtle.X, turtle.Y));
			// X = 120 draws from (20,20) to (120,20), Y = 60 draws down to (120,60), and GoTo
			// draws on to (200,60). Each checked point lies on one of these lines.
			AllAre(Color.Black, Pixels(turtle, new Point(70, 20), new Point(120, 40), new Point(160, 60)));

			turtle.SetPenUp();
			turtle.Y = 250;
			turtle.X = 20;
			turtle.GoTo(20, 100);
			Assert.False(turtle.PenIsDrawing);
			AllAre(Color.White, Pixels(turtle, new Point(200, 150), new Point(100, 250), new Point(20, 200), new Point(10, 10)));
		}

		[Fact]
		public void AngleWrapsIntoOneTurnAndTurnLeftTurnsTheOtherWay()
		{
			Turtle turtle = NewTurtle();
			turtle.Angle = -30;
			Assert.Equal(330, turtle.Angle);
			turtle.Angle = 725;
			Assert.Equal(5, turtle.Angle);
			turtle.TurnLeft(20);
			// 5 minus 20 wraps to 345, and 345 plus 30 wraps to 15.
			Assert.Equal(345, turtle.Angle);
			turtle.TurnRight(30);
			Assert.Equal(15, turtle.Angle);
		}

		[Fact]
		public void ClearPaintsTheCanvasAndShowTurtleDrawsOnTopOfIt()
		{
			Turtle turtle = NewTurtle();
			turtle.TurtlePen.Color = Color.Red;
			turtle.HideTurtle();
			turtle.GoTo(250, 250);
			turtle.GoTo(100, 100);
			turtle.BackColor = Color.Blue;
			turtle.Clear();
			Assert.Equal(new Point(100, 100), new Point(turtle.X, turtle.Y));
			AllAre(Color.Blue, Pixels(turtle, new Point(50, 50), new Point(200, 200)));
			turtle.ShowTurtle();
			// The figure is painted in the pen colour over the cleared canvas and covers
			// (102,100), just right of the position.
			AllAre(Color.Red, Pixels(turtle, new Point(102, 100)));

			turtle.HideTurtle();
			Assert.False(turtle.TurtleVisible);
			AllAre(Color.Blue, Pixels(turtle, new Point(102, 100)));

			// After shrinking to zero height and growing again, the canvas must still hold the
			// line from (100,100) to (380,380), which passes (350,350).
			turtle.Height = 0;
			turtle.Size = new Size(400, 400);
			turtle.GoTo(380, 380);
			AllAre(Color.Red, Pixels(turtle, new Point(350, 350)));
		}
	}
}
