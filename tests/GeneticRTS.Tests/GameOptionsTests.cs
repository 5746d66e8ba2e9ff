/*
 * Checks the shared GameOptions instance. Each difficulty level should set the population size,
 * the population increment and the construction points. GetNthDifficulty should accept index 2 and
 * refuse index 3. SetCultureInfo should map a culture onto a supported language and set the
 * thread's UI culture to that language's neutral name, falling back to English. Every test changes
 * the one singleton, so later reads see the last setting.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace GeneticRTS.Tests
{
    public class GameOptionsTests
    {
        [Theory]
        [InlineData(GameOptions.Difficulties.Easy, 15, 0, 16)]
        [InlineData(GameOptions.Difficulties.Medium, 25, 1, 14)]
        [InlineData(GameOptions.Difficulties.Hard, 35, 2, 14)]
        public void DifficultySetsPopulationAndConstructionPoints(GameOptions.Difficulties level, int size, int increment, int points)
        {
            GameOptions.Instance.Difficulty = level;

            Assert.Equal(size, GameOptions.Instance.PopulationSize);
            Assert.Equal(increment, GameOptions.Instance.PopulationIncrement);
            // Medium and Hard both expect 14 construction points, and Easy expects 16.
            Assert.Equal(points, GameOptions.Instance.ConstructionPoints);
        }

        [Fact]
        public void GetNthDifficultyRefusesAnIndexOutOfRange()
        {
            Assert.Equal(GameOptions.Difficulties.Hard, GameOptions.GetNthDifficulty(2));
            Assert.Throws<ArgumentException>(() => GameOptions.GetNthDifficulty(3));
        }

        [Fact]
        public void SetCultureInfoMapsToASupportedLanguage()
        {
            // A regional culture, it-CH, is expected to become the neutral "it".
            GameOptions.Instance.SetCultureInfo(CultureInfo.GetCultureInfo("it-CH"));
            Assert.Equal(GameOptions.Languages.Italian, GameOptions.Instance.Language);
            Assert.Equal("it", Thread.CurrentThread.CurrentUICulture.Name);

            // Japanese has no matching language, so the expected result is English.
            GameOptions.Instance.SetCultureInfo(CultureInfo.GetCultureInfo("ja-JP"));
            Assert.Equal(GameOptions.Languages.English, GameOptions.Instance.Language);
            Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.Name);
        }
    }
}
