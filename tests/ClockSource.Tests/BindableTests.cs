/*
 * Checks bindingMain: Clone must return a separate object with the same values, and the
 * External_clk setter must raise PropertyChanged only when the value actually changes.
 */
using System.Collections.Generic;
using Xunit;

namespace ClockSource.Tests
{
    public class BindableTests
    {
        [Fact]
        public void Clone_GivesAnIndependentCopyWithTheSameValues()
        {
            bindingMain original = new bindingMain { External_clk = "122.88" };

            bindingMain copy = (bindingMain)original.Clone();
            Assert.NotSame(original, copy);
            Assert.Equal("122.88", copy.External_clk);

            copy.External_clk = "200";
            Assert.Equal("122.88", original.External_clk);
        }

        [Fact]
        public void Setter_RaisesPropertyChangedOnlyForANewValue()
        {
            bindingMain binding = new bindingMain();
            List<string> changed = new List<string>();
            binding.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            binding.External_clk = "100";
            // Assigning the same value again must raise nothing, so the list holds a single name.
            binding.External_clk = "100";

            Assert.Equal(new[] { "External_clk" }, changed);
        }
    }
}
