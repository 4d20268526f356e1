/*
 * Drives InputBox dialogs with a Windows Forms timer that acts as the user. Each test queues steps
 * with Answer and then calls a blocking Read or ShowDialog method. The dialog's modal message loop
 * lets the timer's ticks fire and carry out the steps. Helpers type text, press buttons by caption
 * and read the validation error through reflection. The tests then check the returned value, the
 * number of steps that ran and the error text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The dialogs are modal and share the message loop, so no two tests run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InfoKursTools.Tests
{
	public class InputBoxTests
	{
		#region Helpers
		/// <summary>
		/// Answers the next dialogs as a user would: a timer runs one step each time it finds an
		/// open modal form. Returns a function that tells how many steps have run.
		/// </summary>
		private static Timer timer;

		private static Func<int> Answer(params Action<Form>[] steps)
		{
			// The tick handler and the returned function share done, so the test can read the
			// count after the dialog has returned.
			int done = 0;
			// Steps left over from an earlier dialog must not answer this one.
			if (timer != null)
				timer.Dispose();
			timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// A tick that finds no visible modal form, for instance before ShowDialog has
				// opened it, does nothing and leaves the step for a later tick.
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (form == null)
					return;
				steps[done++](form);
				if (done == steps.Length)
					timer.Dispose();
			};
			timer.Start();
			return () => done;
		}

		private static Action<Form> Type(string text)
		{
			return form => form.Controls.OfType<TextBox>().Single().Text = text;
		}

		private static Action<Form> Press(string button)
		{
			return form => form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		private static readonly Action<Form> OK = Press("&OK");
		private static readonly Action<Form> Abbrechen = Press("&Abbrechen");

		private static string ErrorOf(Form form)
		{
			ErrorProvider errorProvider = (ErrorProvider)form.GetType()
				.GetField("errorProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.GetValue(form);
			return errorProvider.GetError(form.Controls.OfType<TextBox>().Single());
		}
		#endregion

		[Fact]
		public void ReadStringReturnsTheTextOnOKAndTheDefaultOnAbbrechen()
		{
			InputBox inputBox = new InputBox();
			Answer(Type("Hallo"), OK);
			Assert.Equal("Hallo", inputBox.ReadString("Name", "Wie heißt du?", "Welt"));
			Answer(Type("Hallo"), Abbrechen);
			Assert.Equal("Welt", inputBox.ReadString("Welt"));
		}

		[Fact]
		public void ReadIntegerWithForceCorrectInputKeepsTheDialogOpenUntilTheTextIsAnInt()
		{
			InputBox inputBox = new InputBox();
			inputBox.ForceCorrectInput = true;
			string error = null;
			// The first two OK presses are refused, for "abc" and for the empty text, and the
			// error is read in between. Only "42" closes the dialog, so a count of seven shows
			// that it stayed open after each refusal.
			Func<int> steps = Answer(Type("abc"), OK, f => error = ErrorOf(f), Type(""), OK, Type("42"), OK);
			Assert.Equal(42, inputBox.ReadInteger("Ecken", "Wie viele Ecken?", 5));
			Assert.Equal(7, steps());
			Assert.Equal("Bitte geben Sie eine ganze Zahl ein.", error);
		}

		[Fact]
		public void ReadIntegerWithoutForceCorrectInputGivesTheDefaultForText()
		{
			InputBox inputBox = new InputBox();
			Answer(Type("abc"), OK);
			// Without ForceCorrectInput the first OK closes the dialog, and text that is no
			// integer gives the default 5.
			Assert.Equal(5, inputBox.ReadInteger(5));
		}

		[Fact]
		public void ReadDoubleReturnsTheNumberAndKeepsTheDialogOpenOnOverflow()
		{
			InputBox inputBox = new InputBox();
			// ToString formats with the current culture, so the typed text carries that culture's
			// decimal separator.
			Answer(Type(1.25.ToString()), OK);
			Assert.Equal(1.25, inputBox.ReadDouble("Länge", "Wie lang?", 2.5));

			inputBox.ForceCorrectInput = true;
			string error = null;
			// 1e400 lies beyond the range of double, so OK is refused with a range message, and
			// Abbrechen then returns the default 2.5.
			Func<int> steps = Answer(Type("1e400"), OK, f => error = ErrorOf(f), Abbrechen);
			Assert.Equal(2.5, inputBox.ReadDouble("Länge", "Wie lang?", 2.5));
			Assert.Equal(4, steps());
			Assert.StartsWith("Bitte geben Sie eine Zahl zwischen ", error);
		}

		[Fact]
		public void ShowDialogShowsTitleAndPromptAndReturnsTheButtonPressed()
		{
			InputBox inputBox = new InputBox();
			inputBox.FormTitle = "Titel";
			inputBox.Prompt = "Frage";
			string shown = null;
			using (Form owner = new Form())
			{
				Answer(f => shown = f.Text + "|" + f.Controls.OfType<Label>().Single().Text, OK);
				Assert.Equal(DialogResult.OK, inputBox.ShowDialog(owner));
				Answer(Abbrechen);
				Assert.Equal(DialogResult.Cancel, inputBox.ShowDialog());
			}
			Assert.Equal("Titel|Frage", shown);
		}
	}
}
