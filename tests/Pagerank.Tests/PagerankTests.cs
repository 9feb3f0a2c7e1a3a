/*
 * Runs the PageRank program and its classes with the console redirected, pulls every number out of
 * the printed text with a regular expression, and compares them with known rank vectors within a
 * tolerance. Capture wraps each job, swapping Console.Out and Console.In and restoring both even
 * if the job throws. The entry-point and MapReduceRank tests expect the same five-page ranking.
 * The PageRankEx test reads the final four values that follow "Result" lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Pagerank {
    // All tests swap the console, so they stay in one class, which xunit runs one test at a time.
    public class PagerankTests {
        static readonly double[] Expected = { 0.2421, 0.0814, 0.3361, 0.2589, 0.0814 };

        static string Capture(Action job) {
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // Input is one empty line, so one ReadLine call inside the job returns an empty
            // string.
            Console.SetIn(new StringReader("\n"));
            try {
                job();
            }
            finally {
                Console.SetOut(oldOut);
                Console.SetIn(oldIn);
            }
            return output.ToString();
        }

        static double[] Numbers(string text) {
            // Matches an optional minus sign, digits, an optional fraction and an optional
            // exponent, so "[0.2421, 1E-05]" gives 0.2421 and 0.00001; digits inside labels such
            // as "q40" are matched too.
            return Regex.Matches(text, @"-?\d+(\.\d+)?(E-?\d+)?").Select(m => double.Parse(m.Value)).ToArray();
        }

        static void AssertNear(double[] expected, double[] actual, double tolerance) {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], tolerance);
        }

        [Fact]
        public void ProgramRanksTheSameByBothMethods() {
            string output = Capture(() => typeof(PageRank).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));

            Assert.StartsWith("第一种方法:", output);
            Assert.Contains("InterCount is [21]", output);
            string[] methods = output.Split("第二种方法:");
            Assert.Equal(2, methods.Length);
            // Starting at "The Result is:" skips numbers printed earlier in the first method's
            // section, such as the 21 of InterCount.
            double[] rank1 = Numbers(methods[0].Substring(methods[0].IndexOf("The Result is:")));
            // Only the text from the last '[' on is parsed, so just the final printed vector
            // counts.
            double[] rank2 = Numbers(methods[1].Substring(methods[1].LastIndexOf('[')));
            AssertNear(Expected, rank1, 1e-4);
            AssertNear(rank1, rank2, 1e-4);
        }

        [Fact]
        public void MapReduceRankPrintsTheConvergedRank() {
            string output = Capture(() => new PageRank().MapReduceRank());

            AssertNear(Expected, Numbers(output.Substring(output.LastIndexOf('['))), 1e-4);
        }

        [Fact]
        public void PageRankExRunReachesTheRankWithGivenOrOwnQ0() {
            float[,,] G = { { { 0, 0.33333334f, 0.33333334f, 0.33333334f }, { 0, 0, 0.5f, 0.5f } },
                            { { 0, 0, 0, 1 }, { 0, 1, 0, 0 } } };
            double[] expected = { 0, 1.6, 0.8, 1.6 };

            string given = Capture(PageRankEx.TestPREx);
            string own = Capture(() => new PageRankEx(G).Run(40));

            Assert.Contains("Result for q40", given);
            foreach (string output in new[] { given, own }) {
                // A result line's label can hold digits, as in "q40", so the value is the line's
                // last number; the last four lines are the final iteration's four nodes.
                double[] last = output.Split('\n').Where(l => l.Contains("\tResult "))
                    .Select(l => Numbers(l).Last()).TakeLast(4).ToArray();
                AssertNear(expected, last, 1e-3);
            }
        }
    }
}
