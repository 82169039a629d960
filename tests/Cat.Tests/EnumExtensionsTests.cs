/*
 * Checks that GetDescription returns the text of an enum value's Description attribute, and null
 * both for a member without one and for an undefined value such as 7.
 */
using System.ComponentModel;
using LorbeBex.Enumerations;
using Xunit;

namespace Cat.Tests
{
    public class EnumExtensionsTests
    {
        enum Sample { [Description("Described")] Described, Plain }

        [Fact]
        public void GetDescriptionGivesTheAttributeTextOrNull()
        {
            Assert.Equal("Described", Sample.Described.GetDescription());
            Assert.Null(Sample.Plain.GetDescription());
            Assert.Null(((Sample)7).GetDescription());
        }
    }
}
