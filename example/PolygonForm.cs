using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace InfoKursTools.Example
{
	/// <summary>
	/// A course program: asks for the number of corners and the side length and lets the turtle
	/// draw the polygon from the middle in a random colour.
	/// </summary>
	public class PolygonForm : Form
	{
		#region Fields
		private System.ComponentModel.Container components = new System.ComponentModel.Container();
		private Turtle turtle = new Turtle();
		private InputBox inputBox;
		private RandomNumbers randomNumbers;
		#endregion

		#region Constructor
		public PolygonForm()
		{
			// As the Forms designer does, the components are placed in the form's container.
			inputBox = new InputBox(components);
			randomNumbers = new RandomNumbers(components);

			turtle.BackColor = Color.White;
			turtle.Dock = DockStyle.Fill;
			Controls.Add(turtle);
			ClientSize = new Size(400, 400);
			Text = "Vieleck";
		}
		#endregion

		#region Overrides
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			inputBox.ForceCorrectInput = true;
			int corners = inputBox.ReadInteger("Vieleck", "Wie viele Ecken soll das Vieleck haben?", 5);
			double length = inputBox.ReadDouble("Vieleck", "Wie lang ist eine Seite?", 100);

			turtle.TurtlePen.Color = Color.FromArgb(randomNumbers.Next(0, 200), randomNumbers.Next(), randomNumbers.Next());
			turtle.GoToMiddle();
			for (int i = 0; i < corners; i++)
			{
				turtle.GoForward((int)Math.Round(length));
				turtle.TurnRight(360.0 / corners);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		[STAThread]
		static void Main()
		{
			Application.Run(new PolygonForm());
		}
	}
}
