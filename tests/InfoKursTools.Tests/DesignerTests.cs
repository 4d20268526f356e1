/*
 * Checks that the container constructors of InputBox, RandomNumbers and Turtle add each component
 * to the given container in creation order, with usable defaults.
 */
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace InfoKursTools.Tests
{
	public class DesignerTests
	{
		[Fact]
		public void TheContainerConstructorsPlaceTheComponentsInTheContainer()
		{
			using (Container container = new Container())
			{
				InputBox inputBox = new InputBox(container);
				RandomNumbers randomNumbers = new RandomNumbers(container);
				Turtle turtle = new Turtle(container);
				Assert.Equal(new IComponent[] { inputBox, randomNumbers, turtle }, container.Components.Cast<IComponent>());
				Assert.Equal("Eingabe", inputBox.FormTitle);
				// The test expects Next, with no range set, to stay between 0 and int.MaxValue -
				// 1.
				Assert.InRange(randomNumbers.Next(), 0, int.MaxValue - 1);
			}
		}
	}
}
