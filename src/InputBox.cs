using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace InfoKursTools
{
	/// <summary>
	/// Component that shows a dialog to read a string or a number from the user.
	/// </summary>
	public class InputBox : System.ComponentModel.Component
	{
		#region Fields
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// One form is reused for every call. Title, prompt and ForceCorrectInput therefore carry
		/// over to later calls until they are set again.
		/// </summary>
		private InputForm inputForm = new InputForm();
		#endregion
		#region Properties
		public string FormTitle
		{
			get
			{
				return inputForm.Text;
			}
			set
			{
				inputForm.Text = value;
			}
		}

		public string Prompt
		{
			get
			{
				return inputForm.promptLabel.Text; 
			}
			set	
			{
				inputForm.promptLabel.Text = value; 
			}
		}

		/// <summary>
		/// When true, OK keeps the dialog open with an error until the text parses. When false,
		/// unparsable text quietly yields the default value.
		/// </summary>
		public bool ForceCorrectInput
		{
			get { return inputForm.ForceCorrectInput; }
			set { inputForm.ForceCorrectInput = value; }
		}
		#endregion
        #region ReadString
        /// <summary>
		/// Shows the InputForm with the Prompt and read a string from the InputForm.
		/// </summary>
		/// <returns>The user entry as a string.</returns>
		public string ReadString(string DefaultValue)
		{
            // The input type must be set before ShowDialog, because the OK handler uses it to
            // choose how to validate.
            inputForm.InputType = InputForm.InputBoxType.InputString;
            // Pre-fills the box with the default value, so pressing OK without typing returns it.
            inputForm.inputTextBox.Text = DefaultValue;

            // Any result other than OK, such as Cancel, Escape or closing the window, returns the
            // default value unchanged.
            if (inputForm.ShowDialog() == DialogResult.OK)
            {
                return inputForm.inputTextBox.Text;
            }
            else
            {
                return DefaultValue;
            }
		}

		/// <summary>
		/// Shows the InputForm with the Prompt and read a string from the InputForm.
		/// </summary>
		/// <param name="FormTitle">The title text in the title bar of the InputForm.</param>
		/// <param name="Prompt">The explanatory text to prompt user for entry.</param>
		/// <returns>The user entry as a string.</returns>
		public string ReadString(string FormTitle, string Prompt, string DefaultValue)
        {
            // These also change the stored title and prompt for later calls that do not pass them.
            this.FormTitle = FormTitle;
            this.Prompt = Prompt;
            return ReadString(DefaultValue);
		}
        #endregion
        #region ReadInteger
        /// <summary>
        /// Shows the InputForm with the Prompt and read a Integer from the InputForm.
        /// </summary>
        /// <param name="DefaultValue">The value shown initially and returned if the user cancels.</param>
        /// <returns>The user entry as the specified type.</returns>
        public int ReadInteger(int DefaultValue)
		{ 
			inputForm.InputType = InputForm.InputBoxType.InputInt;
            // Formats with the current culture, matching the culture that int.Parse uses when the
            // text is read back.
            inputForm.inputTextBox.Text = DefaultValue.ToString();

            if (inputForm.ShowDialog() == DialogResult.OK)
            {
                // The text was already checked by the OK handler. Here it is parsed again and
                // falls back to DefaultValue if parsing fails and input is not forced.
                return inputForm.GetIntValue(DefaultValue);
            }
            else
            {
                return DefaultValue;
            }
		}

        /// <summary>
        /// Shows the InputForm with the Prompt and read a Integer from the InputForm.
		/// </summary>
        /// <param name="FormTitle">The title text in the title bar of the InputForm.</param>
        /// <param name="Prompt">The explanatory text to prompt user for entry.</param>
        /// <returns>The user entry as the specified type.</returns>
        public int ReadInteger(string FormTitle, string Prompt, int DefaultValue)
        {
            this.FormTitle = FormTitle;
            this.Prompt = Prompt;
            return ReadInteger(DefaultValue);
		}
        #endregion
        #region ReadDouble
        /// <summary>
        /// Shows the InputForm with the Prompt and read a Double from the InputForm.
        /// </summary>
        /// <param name="DefaultValue">The value shown initially and returned if the user cancels.</param>
        /// <returns>The user entry as the specified type.</returns>
        public double ReadDouble(double DefaultValue)
		{
			inputForm.InputType = InputForm.InputBoxType.InputDouble;
            // Current-culture formatting, so the decimal separator shown is the one double.Parse
            // expects. Under a German culture that is a comma.
            inputForm.inputTextBox.Text = DefaultValue.ToString();

			if ( inputForm.ShowDialog() == DialogResult.OK)
			{
				return inputForm.GetDoubleValue(DefaultValue); 
			}
			else
			{
				return DefaultValue;
			}
		}

		/// <summary>
        /// Shows the InputForm with the Prompt and read a Double from the InputForm.
		/// </summary>
        /// <param name="FormTitle">The title text in the title bar of the InputForm.</param>
        /// <param name="Prompt">The explanatory text to prompt user for entry.</param>
        /// <returns>The user entry as the specified type.</returns>
        public double ReadDouble(string FormTitle, string Prompt, double DefaultValue)
		{
            this.FormTitle = FormTitle;
            this.Prompt = Prompt;
			return ReadDouble(DefaultValue);
		}
        #endregion
        #region ShowDialog
        /// <summary>
        /// Runs a common dialog box with a default owner.
        /// </summary>
        /// <returns>DialogResult.OK, if user clicked OK, DialogResult.Cancel if user clicked cancel..</returns>
        public DialogResult ShowDialog()
		{		
			// Shows the form with whatever input type and text the previous call left behind.
			return inputForm.ShowDialog();
		}

		/// <summary>
        /// Runs a common dialog box with the specified owner.
		/// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box. </param>
        /// <returns>DialogResult.OK, if user clicked OK, DialogResult.Cancel if user clicked cancel..</returns>
        public DialogResult ShowDialog(IWin32Window owner)
		{		
			return inputForm.ShowDialog(owner);
		}
        #endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the InputBox class.
		/// </summary>
		public InputBox(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);			
			InitializeComponent();

			// Set after InitializeComponent so that these defaults replace the designer's title.
			FormTitle = "Eingabe";
			Prompt = "Bitte Text eingeben:";
		}

		/// <summary>
		/// Initializes a new instance of the InputBox class.
		/// </summary>
		public InputBox()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();

			FormTitle = "Eingabe";
            Prompt = "Bitte Text eingeben:"; 
		}
		#endregion

		#region Destructors
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				inputForm.Dispose();
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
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
			// InputBox
			// 
			components = new System.ComponentModel.Container();

		}
		#endregion

	}
	
	/// <summary>
	/// Modal dialog behind InputBox. Its label and text box are public so that InputBox can set the
	/// prompt and read the entry.
	/// </summary>
	internal class InputForm : System.Windows.Forms.Form
	{
		#region Enums
		public enum InputBoxType
        {
            InputString, InputDouble, InputInt
        }
		#endregion
		#region Controls
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button cancelButton;
		public System.Windows.Forms.Label promptLabel;
		public System.Windows.Forms.TextBox inputTextBox;
		private System.Windows.Forms.ErrorProvider errorProvider;
		#endregion
		#region Container declaration
		private System.ComponentModel.Container components;
		#endregion
		#region Fields
		private bool forceCorrectInput;
		private InputBoxType inputType;
		#endregion
		#region Properties
		public bool ForceCorrectInput
		{
			get
			{
                return forceCorrectInput;
			}
			set
			{
				forceCorrectInput = value;
			}
		}

		public InputBoxType InputType
		{
			get
			{
                return inputType;
			}
			set
			{
				inputType = value;
			}
		}
		#endregion
		#region GetValue
		/// <summary>
		/// Gets the int value of the user entry.
		/// </summary>
		/// <returns>The user entry as an int.</returns>
		public int GetIntValue(int DefaultValue)
		{
			// On success the parsed value replaces the default. On failure the default is
			// returned, or the exception is passed on if input is forced.
			int  iValue = DefaultValue;

			try
			{
                // Parses with the current culture. Empty text or text that is not a number throws
                // FormatException, and values outside the int range throw OverflowException.
                iValue = int.Parse(inputTextBox.Text);
			}		
			catch(Exception ex)
			{
				if (!ForceCorrectInput)
				{
                    iValue = DefaultValue;
				}
				else
				{
					throw ex;
				}
			}
			return iValue;
        }

		public double GetDoubleValue(double DefaultValue)
		{
			double dValue = DefaultValue;

			try
			{
                // double.Parse accepts the current culture's separators and exponent notation;
                // out-of-range values throw OverflowException.
                dValue = double.Parse(inputTextBox.Text);
			}
			catch(Exception ex)
			{
				if (!ForceCorrectInput)
				{
                    dValue = DefaultValue;
				}
				else
				{
					throw ex;
				}
			}

			return dValue;
		}
		#endregion

		#region Constructor
		public InputForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				errorProvider.Dispose();
                if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.promptLabel = new System.Windows.Forms.Label();
			this.inputTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// promptLabel
			// 
			this.promptLabel.Location = new System.Drawing.Point(16, 16);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(360, 24);
			this.promptLabel.TabIndex = 0;
			// 
			// inputTextBox
			// 
			this.inputTextBox.Location = new System.Drawing.Point(16, 40);
			this.inputTextBox.Name = "inputTextBox";
			this.inputTextBox.Size = new System.Drawing.Size(360, 20);
			this.inputTextBox.TabIndex = 1;
			this.inputTextBox.Text = "";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(192, 72);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(80, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "&OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right; 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(288, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "&Abbrechen";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// InputForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(400, 110);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.inputTextBox);
			this.Controls.Add(this.promptLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Eingabe";
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Methods
		private void ShowError(Exception ex)
		{
            // Chooses the German message from the exception type. Text that is not a number,
            // including empty text, throws FormatException and so falls through to the last
            // branch.
            if (ex is ArgumentNullException)
            {
                errorProvider.SetError(inputTextBox, "Bitte geben Sie eine Zahl ein!");
            }
			else if (ex is OverflowException)
			{
                if (InputType == InputBoxType.InputInt)
                {
                    errorProvider.SetError(inputTextBox, "Bitte geben Sie eine ganze Zahl zwischen " +
                        int.MinValue + " und " + int.MaxValue + " ein.");
                }
                else
                {
                    errorProvider.SetError(inputTextBox, "Bitte geben Sie eine Zahl zwischen " +
                        double.MinValue + " und " + double.MaxValue + " ein.");
                }
			}
			else
			{
                if (InputType == InputBoxType.InputInt)
                {
                    errorProvider.SetError(inputTextBox, "Bitte geben Sie eine ganze Zahl ein.");
                }
                else
                {
                    errorProvider.SetError(inputTextBox, "Bitte geben Sie eine Zahl ein.");
                }
			}
		}
		#endregion

		#region EventHandlers
		private void OKButton_Click(object sender, System.EventArgs e)
		{
            // Clears any earlier error first, so a message only stays visible while the current
            // text is still invalid.
            errorProvider.SetError(inputTextBox, "");
            switch (inputType)
            {
                case InputBoxType.InputString:
                    // Setting DialogResult on a modal form closes it. Strings are accepted without
                    // any check.
                    DialogResult = DialogResult.OK;
                    break;

                case InputBoxType.InputInt:
                    try
                    {
                        // Parsing here only validates the text, and the value is thrown away. With
                        // forced input a failure leaves DialogResult unset, so the dialog stays
                        // open and shows the error.
                        GetIntValue(0);
                        DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        if (ForceCorrectInput)
                        {
                            ShowError(ex);
                        }
                        else
                        {
                            DialogResult = DialogResult.OK;
                        }
                    }
                    break;

                case InputBoxType.InputDouble:
                    try
                    {
                        GetDoubleValue(0.0);
                        DialogResult = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        if (ForceCorrectInput)
                        {
                            ShowError(ex);
                        }
                        else
                        {
                            DialogResult = DialogResult.OK;
                        }
                    }
                    break;
            }//switch(inputType)
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			errorProvider.SetError(inputTextBox, "");
			// The button's own DialogResult would also close the form. The error is cleared so
			// that it is not shown the next time the reused form opens.
			DialogResult = DialogResult.Cancel;
		}

		#endregion
	}
}
