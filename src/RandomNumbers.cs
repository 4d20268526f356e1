using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace InfoKursTools
{
	/// <summary>
	/// Component that supplies random numbers within a settable range.
	/// </summary>
	public class RandomNumbers : System.ComponentModel.Component
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the RandomNumbers class.
		/// </summary>
		public RandomNumbers(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);			
			InitializeComponent();
			
			InitializeRandomNumbers();
		}

		/// <summary>
		/// Initializes a new instance of the RandomNumbers class.
		/// </summary>
		public RandomNumbers()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
			
			InitializeRandomNumbers();
		}
		#endregion
		#region Fields
		private System.Random randomGenerator = null;
		private System.ComponentModel.Container components = null;
		protected int min;
		protected int max;
		#endregion
		#region Properties
		public int Min
        {
            get
            {
                return min;
            }
            set
            {
                min = value;
            }
        }

        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }
		#endregion
		#region Methods
		private void InitializeRandomNumbers()
		{
            // Seeds Random from four cryptographic bytes, so separate instances created at the
            // same moment still produce different sequences. Any int may come out, including
            // negative ones.
            byte[] arr = new byte[4];
            System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();

            // Fill the byte arry with Random-Bytes
            rng.GetBytes(arr);
            rng.Dispose();

            // Generate new alue
            int intRand = BitConverter.ToInt32(arr, 0);

            // Create new Random-Generator with the Random-value of RNGCrytoServiceProvider
            randomGenerator = new System.Random(intRand);

            // The default range is 0 to int.MaxValue - 1, since Max is exclusive.
            min = 0;
            max = int.MaxValue;
		}

        /// <summary>
        /// Returns a random number within the current range.
        /// </summary>
        /// <returns>A random number greater than or equal to Min and less than Max.</returns>
        public int Next()
		{
            // Random.Next(min, max) returns min when both are equal and throws
            // ArgumentOutOfRangeException when min is greater than max. Because the properties are
            // not checked, setting Max below Min makes this call throw.
            return randomGenerator.Next(min, max);
		}

		/// <summary>
		/// Returns a random number less than the specified maximum.
		/// </summary>
        /// <param name="Max">The exclusive upper bound of the random number returned. Max must be greater than or equal to Min.</param>
        /// <returns>
        /// A random number greater than or equal to Min and less than Max. If Min equals Max, Min is returned.
        /// </returns>
		public int Next(int Max)
		{
            // The new upper bound is stored, so later calls to Next() use it too. Example: after
            // Next(7), Next() keeps returning 0..6 as long as Min is 0.
            this.Max = Max;
            return randomGenerator.Next(min, max);
		}

        /// <summary>
        /// Returns a random number within a specified range.
        /// </summary>
        /// <param name="Min">The inclusive lower bound of the random number returned.</param>
        /// <param name="Max">The exclusive upper bound of the random number returned. Max must be greater than or equal to Min.</param>
        /// <returns>
        /// A random number greater than or equal to Min and less than Max. If Min equals Max, Min is returned. 
        /// </returns>
        public int Next(int Min, int Max)
		{
            // Both bounds are stored before drawing. Example: Next(1, 7) gives a die roll from 1
            // to 6 and leaves that range for later calls.
            this.Min = Min;
            this.Max = Max;
			return randomGenerator.Next(min,max);
		}

        /// <summary>
        /// Returns a random double number that is between 0.0 and 1.0.
        /// </summary>
        /// <returns>
        /// A double-precision floating point number that is greater than or equal to 0.0 (0) and less than 1.0 (1).
        /// </returns>
        public double NextDouble()
        {
            // Ignores Min and Max.
            return randomGenerator.NextDouble();
        }

        /// <summary>
        /// Fills an array of bytes with random numbers
        /// </summary>
        /// <param name="buffer">The array of bytes to be filled with random numbers.</param>
        public void NextBytes(byte[] buffer)
        {
            // Ignores Min and Max and fills the whole buffer; a null buffer makes Random throw.
            randomGenerator.NextBytes(buffer);
        }
		#endregion

		#region Destructors
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			// 
			// RandomNumbers
			// 
			components = new System.ComponentModel.Container();

		}
		#endregion
	}
}
