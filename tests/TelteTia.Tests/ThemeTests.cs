using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace TelteTia.Tests
{
    public class ThemeTests
    {
        static readonly Assembly Program = typeof(Dalritor.Edition).Assembly;

        static object[] Values(string type) =>
            Program.GetType(type).GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(p => p.Name != "ResourceManager" && p.Name != "Culture")
                .Select(p => p.GetValue(null)).ToArray();

        [Fact]
        public void EveryStringsKeyHasText()
        {
            object[] texts = Values("Dalritor.Strings");
            Assert.Equal(362, texts.Length);
            Assert.All(texts, t => Assert.False(string.IsNullOrEmpty((string)t)));
        }

        [Fact]
        public void EveryResourceResolvesUnderBothNames()
        {
            object[] values = Values("Dalritor.Properties.Resources");
            Assert.All(values, v => Assert.True(v is Bitmap || !string.IsNullOrEmpty(v as string)));
            Assert.NotNull(Dalritor.Resources.user);
        }
    }
}
