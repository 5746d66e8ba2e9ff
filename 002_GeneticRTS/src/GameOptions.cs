/*
 * Keeps the game-wide settings in one instance that is created the first time it is read: UI
 * language, genetic crossover and mutation probabilities, and difficulty. Difficulty alone decides
 * the values derived from it, namely population size, the per-wave population increment and
 * construction points. Setting the language also changes the current thread's UI culture. The
 * constructor starts from the thread's existing UI culture and defaults to crossover 0.8, mutation
 * 0.03 and Medium.
 */
using System;
using System.Globalization;
using System.Threading;

namespace GeneticRTS
{
    public class GameOptions
    {
        public enum Difficulties
        {
            Easy = 0,
            Medium = 1,
            Hard = 2
        }

        public enum Languages
        {
            English = 0,
            Italian,
            German
        }

        private Languages currentLanguage;
        private double probCrossover;
        private double probMutation;
        private Difficulties difficultyLevel;

        #region Constructor and singleton

        private GameOptions() {
            // Goes through the Language setter, so the thread's UI culture is replaced by a
            // neutral one; for example fr-FR falls to the default branch and becomes "en".
            SetCultureInfo(Thread.CurrentThread.CurrentUICulture);

            probCrossover = 0.8;
            probMutation = 0.03;
            difficultyLevel = Difficulties.Medium;
        }

        private static GameOptions instance;
        /// <summary>
        /// The first read builds the instance and later reads return that same object.
        /// </summary>
        public static GameOptions Instance
        {
            get {
                if (instance == null)
                    instance = new GameOptions();
                return instance;
            }
        }

        #endregion
        
        public Languages Language
        {
            get { return currentLanguage; }
            set { 
                currentLanguage = value;
                // Only the calling thread's UI culture changes; other threads keep theirs.
                Thread.CurrentThread.CurrentUICulture = GetCultureInfo();
            }
        }

        public double CrossoverProbability
        {
            get { return probCrossover; }
            set { probCrossover = value; }
        }

        public double MutationProbability
        {
            get { return probMutation; }
            set { probMutation = value; }
        }

        public Difficulties Difficulty
        {
            get { return difficultyLevel; }
            set { difficultyLevel = value; }
        }

        public int PopulationSize
        {
            get {
                switch (difficultyLevel)
                {
                    case Difficulties.Easy:
                        return 15;

                    // Sharing the branch with Medium means an enum value outside the declared
                    // three, such as one cast from 7, gets 25.
                    default:
                    case Difficulties.Medium:
                        return 25;

                    case Difficulties.Hard:
                        return 35;
                }
            }
        }

        /// <summary>
        /// GameDisplay adds this to the population size at each wave end screen, so Hard grows 35,
        /// 37, 39 and Easy stays at 15.
        /// </summary>
        public int PopulationIncrement
        {
            get
            {
                switch (difficultyLevel)
                {
                    case Difficulties.Easy:
                        return 0;

                    default:
                    case Difficulties.Medium:
                        return 1;

                    case Difficulties.Hard:
                        return 2;
                }
            }
        }

        public int ConstructionPoints
        {
            get
            {
                switch (difficultyLevel)
                {
                    case Difficulties.Easy:
                        return 16;

                    default:
                    case Difficulties.Medium:
                        return 14;

                    case Difficulties.Hard:
                        return 14;
                }
            }
        }

        public CultureInfo GetCultureInfo()
        {
            CultureInfo c = null;
            switch (currentLanguage)
            {
                // An undeclared enum value falls back to English, just as SetCultureInfo does.
                default:
                case Languages.English:
                    c = CultureInfo.GetCultureInfo("en");
                    break;

                case Languages.Italian:
                    c = CultureInfo.GetCultureInfo("it");
                    break;

                case Languages.German:
                    c = CultureInfo.GetCultureInfo("de");
                    break;
            }

            return c;
        }

        public void SetCultureInfo(CultureInfo ci)
        {
            // Matching on the two-letter name lets regional cultures such as de-AT or it-CH map to
            // their language.
            switch (ci.TwoLetterISOLanguageName)
            {
                case "en":
                default:
                    Language = Languages.English;
                    break;

                case "it":
                    Language = Languages.Italian;
                    break;

                case "de":
                    Language = Languages.German;
                    break;
            }
        }

        /// <summary>
        /// Maps 0, 1 and 2 to the difficulties with the same numeric value; any other n throws
        /// ArgumentException.
        /// </summary>
        public static Difficulties GetNthDifficulty(int n)
        {
            switch (n)
            {
                case 0:
                    return Difficulties.Easy;

                case 1:
                    return Difficulties.Medium;

                case 2:
                    return Difficulties.Hard;
            }

            throw new ArgumentException("No difficulty in range (" + n + ").");
        }
    }
}
