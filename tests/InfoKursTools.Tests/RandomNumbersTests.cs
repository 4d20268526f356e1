/*
 * Checks that a range passed to Next's overloads is stored in Min and Max and kept for later
 * calls. It also checks that an inverted range throws and that NextDouble and NextBytes ignore the
 * range.
 */
using System;
using System.Linq;
using Xunit;

namespace InfoKursTools.Tests
{
	public class RandomNumbersTests
	{
		[Fact]
		public void NextKeepsTheRangeSetByItsOverloads()
		{
			RandomNumbers randomNumbers = new RandomNumbers();
			// Only the first call sets the range 1 to 7. The other 199 plain Next calls must stay
			// within 1 to 6 and hit every value.
			int[] dice = Enumerable.Range(0, 200).Select(i => i == 0 ? randomNumbers.Next(1, 7) : randomNumbers.Next()).ToArray();
			Assert.All(dice, n => Assert.InRange(n, 1, 6));
			Assert.Equal(6, dice.Distinct().Count());

			// Next(3) changes only Max, so Min stays 1 and the results are 1 or 2.
			int[] small = Enumerable.Range(0, 50).Select(i => randomNumbers.Next(3)).ToArray();
			Assert.All(small, n => Assert.InRange(n, 1, 2));
			Assert.Equal(1, randomNumbers.Min);
			Assert.Equal(3, randomNumbers.Max);
		}

		[Fact]
		public void NextThrowsWhenMaxIsBelowMin()
		{
			RandomNumbers randomNumbers = new RandomNumbers();
			randomNumbers.Min = 10;
			randomNumbers.Max = 5;
			Assert.Throws<ArgumentOutOfRangeException>(() => randomNumbers.Next());
		}

		[Fact]
		public void NextDoubleAndNextBytesIgnoreTheRange()
		{
			RandomNumbers randomNumbers = new RandomNumbers();
			randomNumbers.Next(5, 6);
			Assert.All(Enumerable.Range(0, 100).Select(i => randomNumbers.NextDouble()), d => Assert.True(d >= 0 && d < 1));
			byte[] buffer = new byte[64];
			randomNumbers.NextBytes(buffer);
			Assert.Contains(buffer, b => b > 6);
		}
	}
}
