using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace InfoKursTools
{
	/// <summary>
	/// PictureBox that draws onto an offscreen bitmap and repaints it, with the turtle triangle
	/// drawn on top in every OnPaint. The triangle is never stored in the bitmap, so moving the
	/// turtle leaves no trace of it.
	/// </summary>
	public class Turtle : PictureBox
	{
		#region Fields

		private System.ComponentModel.Container components;

		private bool	turtleVisible	= true;  // turtle visibility
		private bool	penIsDrawing	= true;  // pen state
		
		private int		turtleHeight	=  12;   // height of turtle object
		
		/// <summary>
		/// Pixel coordinates with y growing downwards. Positions are not clamped, so the turtle may
		/// stand outside the visible area.
		/// </summary>
		private int		x = 0;					 // turtle x coordinate
		private int		y = 0;					 // turtle y coordinate
		
		/// <summary>
		/// Degrees, with 0 pointing right. Because y grows downwards, increasing the angle turns
		/// clockwise on screen, so 90 points down.
		/// </summary>
		private double	angle = 0;				 // turtle angle

		/// <summary>
		/// The same pen draws the lines and colours the turtle. Callers may change its colour or
		/// width through TurtlePen.
		/// </summary>
		private Pen		turtlePen = new Pen(Color.Black, 1);	// turtle pen 
		private bool	drawSolidTurtle = true;					// turtle style

		/// <summary>
		/// Holds everything drawn so far. Line drawing and Clear write here; OnPaint only copies it
		/// to the screen.
		/// </summary>
		private Bitmap	image;						// Canvas

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the horizontal coordinate of the turtle.
		/// </summary>
		public int X
		{
			get
			{
				return x;
			}
			set
			{
				// Moves by the same rules as GoTo, so the pen state decides whether a line is
				// drawn.
				GoTo(value,y); 
			}		
		}

		/// <summary>
		/// Gets or sets the vertical coordinate of the turtle.
		/// </summary>
		public int Y
		{
			get
			{
				return y;
			}
			set
			{
				GoTo(x,value); 
			}		
		}

		/// <summary>
		/// Gets or sets the angle of the turtle.
		/// </summary>
		public double Angle
		{
			get
			{
				return angle;
			}
			set
			{
				// Wraps the value into 0..360 by whole turns; 360 itself is kept. Example: -30
				// becomes 330 and 725 becomes 5.
				angle = value;

				while (angle < 0)
				{
					angle += 360;
				}			
				while (angle > 360)
				{
					angle -= 360;
				}			
				// Repaints so the turtle triangle shows the new heading.
				this.Invalidate();

			}		
		}

		/// <summary>
		/// visibility of the turtle.
		/// </summary>
		public bool TurtleVisible
		{
			get{return turtleVisible;}
			set
			{
				turtleVisible = value;
				if (value) 
					ShowTurtle();
				else
					HideTurtle();
			}
		}
		
		/// <summary>
		/// drawing state of the pen.
		/// </summary>
		public bool PenIsDrawing
		{
			get{return penIsDrawing;}
			set{penIsDrawing = value;}
		}

		/// <summary>
		/// Gets the pen of the turtle.
		/// </summary>
		public Pen TurtlePen
		{
			get{return turtlePen;}
		}

		/// <summary>
		/// Gets or sets the visibility style of the turtle.
		/// </summary>
		public bool DrawSolidTurtle
		{
			get
			{
				return drawSolidTurtle;
			}
			set
			{
				drawSolidTurtle = value;
				this.Invalidate();
			}	
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the turtle class by designtime
		/// </summary>
		/// <param name="container">composite</param>
		public Turtle(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);			
			InitializeComponent();

			// Sizes the canvas to the control's current size. A zero width or height makes the
			// Bitmap constructor throw.
			image = new Bitmap(this.Size.Width, this.Size.Height);
		}

		/// <summary>
		/// Initializes a new instance of the turtle class by runtime
		/// </summary>
		public Turtle()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
			
			image = new Bitmap(this.Size.Width, this.Size.Height);

		}

		#endregion
		#region Destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Release the memory.
			if ( disposing ) 
			{
				image.Dispose();
				if( components != null )
					components.Dispose();
			}
			
			base.Dispose( disposing );
		}
		#endregion
		#region Methods
		/// <summary>
		/// Paints the whole turtle area by background color.
		/// </summary>
		public void Clear()
		{
			Graphics g = Graphics.FromImage(image);
			SolidBrush brush = new SolidBrush(this.BackColor);
            // Only the canvas is reset; position, angle and pen state stay as they were.
            g.FillRectangle(brush, 0, 0, this.Width, this.Height);
			brush.Dispose();
			g.Dispose();
			this.Invalidate();
		}

		/// <summary>
		/// Shows the turtle on the turtle area.
		/// </summary>
		public void ShowTurtle()
		{
			turtleVisible = true;
			this.Invalidate();
		}

		/// <summary>
		/// Hides the turtle on the turtle area.
		/// </summary>
		public void HideTurtle()
		{
			turtleVisible = false;
			this.Invalidate();
		}

		/// <summary>
		/// Paints during the turtle moves.
		/// </summary>
		public void SetPenDown()
		{
			PenIsDrawing = true;
		}

		/// <summary>
		/// Stops painting during the turtle moves.
		/// </summary>
		public void SetPenUp()
		{
			PenIsDrawing = false;
		}

		/// <summary>
		/// Moves the turtle forward.
		/// </summary>
		/// <param name="distance">The distance to the turtle should be paint.</param>
		public void GoForward(int distance)
		{
			// Pen down draws a line along the path; pen up only moves the turtle.
			if (PenIsDrawing)
				DrawTurtle(distance);
			else
				MoveTurtle(distance);
		}
		
		/// <summary>
		/// Moves the turtle backwards.
		/// </summary>
		/// <param name="distance">The distance to the turtle should be paint.</param>
		public void GoBackwards(int distance)
		{
			// A negative distance moves along the opposite direction without turning.
			GoForward(-distance);
		}

		/// <summary>
		/// Moves the turtle to the point with the specified x and y coordinate.
		/// </summary>
		/// <param name="x">The horizontal position to move the turtle to.</param>
		/// <param name="y">The vertical position to move the turtle to.</param>
		public void GoTo(int x, int y)
		{
			if (PenIsDrawing)
				DrawTurtleTo(x, y);
			else
				MoveTurtleTo(x, y);
		}

		/// <summary>
		/// Moves the turtle to the specified point.
		/// </summary>
		/// <param name="pt">The <see cref="Point"/> to move the turtle to.</param>
		public void GoTo(Point pt)
		{
			GoTo(pt.X, pt.Y);
		}
	
		/// <summary>
		/// Calculates the x and y coordinate.
		/// </summary>
		/// <param name="value">The distance to the turtle should be paint.</param>
		private Point CalcCoordinates(int value)
		{
			// Converts degrees to radians and rounds to the nearest pixel. Example: from (0,0) at
			// 30° with distance 10, x + 8.66 gives 9 and y + 4.999… gives 5. Many short steps can
			// still drift from the exact path.
			return new Point((int)Math.Round(x + value * Math.Cos((angle * Math.PI) / 180)),
				(int)Math.Round(y + value * Math.Sin((angle * Math.PI) / 180)));
		}
		
		/// <summary>
		/// Moves the turtle to the specified coordinates.
		/// </summary>
		/// <param name="x">The x coordinate of specified point.</param>
		/// <param name="y">The y coordinate of specified point.</param>
		public void MoveTurtleTo(int x, int y)
		{
			this.x = x;
			this.y = y;
			this.Invalidate();
		}

		/// <summary>
		/// Moves the turtle to the specified point.
		/// </summary>
		/// <param name="pt">The point where to move the turtle.</param>
		public void MoveTurtleTo(Point pt)
		{
			this.x = pt.X;
			this.y = pt.Y;
			this.Invalidate();
		}

		/// <summary>
		/// Moves the turtle forward.
		/// </summary>
		/// <param name="distance">The distance to move the turtle.</param>
		public void MoveTurtle(int distance)
		{
			Point turtlePoint = CalcCoordinates(distance);
			MoveTurtleTo(turtlePoint.X, turtlePoint.Y);
		}
		
		
		/// <summary>
		///	Draws the line with the pen from the current position to point with
		///	the coordinates (x, y).
		/// </summary>
		/// <param name="x">The x coordinate of the specified point.</param>
		/// <param name="y">The y coordinate of the specified point.</param>
		public void DrawTurtleTo(int x, int y)
		{
			Graphics g = Graphics.FromImage(image);
			// Draws from the old position before the fields are overwritten. Swapping these steps
			// would draw a line of zero length.
			g.DrawLine(turtlePen, this.x, this.y, x, y);
			g.Dispose();
			this.x = x;
			this.y = y;
			this.Invalidate();
		}

		/// <summary>
		/// Draws the line with the pen from the current position to the specified point.
		/// </summary>
		/// <param name="pt">The point to end the line.</param>
		public void DrawTurtleTo(Point pt)
		{
			DrawTurtleTo(pt.X, pt.Y);
		}

		/// <summary>
		/// Draws the line with the turtle pen from the current position the turtle moves.
		/// </summary>
		/// <param name="distance">The distance the turtle moves.</param>
		public void DrawTurtle(int distance)
		{
			Point turtlePoint = CalcCoordinates(distance);
			DrawTurtleTo(turtlePoint.X, turtlePoint.Y);
		}

		/// <summary>
		/// Turns the turtle left by the specified value.
		/// </summary>
		/// <param name="value">The turtle should be turned.</param>
		public void TurnLeft(double value)
		{
			TurnRight(-value);
		}

		/// <summary>
		/// Turns the turtle right by the specified value.
		/// </summary>
		/// <param name="value">The turtle should be turned.</param>
		public void TurnRight(double value)
		{
			// The Angle setter does the wrapping into 0..360.
			Angle += value;
			this.Invalidate();
		}
			
		/// <summary>
		/// Sets the turtle in the middle of the turtle area.
		/// </summary>
		public void GoToMiddle()
		{ 
			// Integer halves, so an odd width or height rounds down.
			MoveTurtleTo(this.Width/2, this.Height/2);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Resizes the turtle area.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// resize the picturebox to the space of the turtle; a zero width or height, as in a
			// minimized form, keeps the old canvas, since the Bitmap constructor throws for it.
			if (this.Width > 0 && this.Height > 0)
			{
				Bitmap oldImage = image;
				image = new Bitmap(oldImage, this.Size);
				oldImage.Dispose();
			}
		}

		/// <summary>
		/// Draws the turtle.
		/// </summary>
		/// <param name="g">Graphics object</param>
		private void DrawTurtle(Graphics g)
		{
			if (turtleVisible)
			{				
				// CalcCoordinates reads the angle field, so the heading is changed for a moment to
				// get the corners and is restored afterwards. Any early return before the restore
				// would leave the turtle turned.
				double saveAngle = angle;
						
				// Erstellt das Dreieck, das die Schildkroete darstellt
				Point p1 = CalcCoordinates(turtleHeight / 2);
				// The tip is half the height ahead and the two base corners are half the height to
				// each side. Example: at (100,100) facing 0°, the points are (106,100), (100,106)
				// and (100,94).
				angle = saveAngle + 90;
				Point p2 = CalcCoordinates(turtleHeight / 2);
				angle = saveAngle - 90;
				Point p3 = CalcCoordinates(turtleHeight / 2);
				angle = saveAngle;

				Point[] points = {p1, p2, p3};

				// draw turtle
				if (drawSolidTurtle)
				{
					// The fill uses the pen colour, so the turtle always matches the line colour.
					using (SolidBrush brush = new SolidBrush(turtlePen.Color))
						g.FillPolygon(brush, points);
				}
				else
				{
					g.DrawPolygon(turtlePen, points);
				}
			}
		}
		#endregion
		#region Overrides

		/// <summary>
		/// Overrides the OnPaint method of the PictureBox class that is called to draw the image.
		/// </summary>
		/// <param name="e">EventArgs that contains the event data, such as the graphics.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Update the image.
			base.OnPaint(e);

			if (this.Height <= 0 && this.Width <= 0)
				return;

			// pass through the offscreen image to the screen.
			e.Graphics.DrawImage(image, 0, 0);

			// draw turtle
			DrawTurtle(e.Graphics);
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Turtle
			// 
			components = new System.ComponentModel.Container();

		}
		#endregion
	}
}
