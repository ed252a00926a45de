/*
 * Captures what the measuring and testing entry points print for the examples folder and checks
 * the lines for optimum, cycle and lasttask. loadSolution is checked for both a solved example and
 * an unsolvable one.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace IterativeMCScheduling.Tests
{
	public class MeasuringCallsTests
	{
		static readonly String Examples = MeasureDirectoryTests.Examples;

		/// <summary>
		/// Console.Out is restored in finally even if call throws. Line endings become \n so the
		/// asserted strings match on every platform.
		/// </summary>
		static String Output(Action call)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try { call(); }
			finally { Console.SetOut(console); }
			return output.ToString().Replace("\r\n", "\n");
		}

		[Fact]
		public void MeasureFilePrintsOneLatexRow()
		{
			// (?m) anchors the pattern to one whole output line. [\d.]+ accepts whichever measured
			// time appears in the fourth column.
			Assert.Matches(@"(?m)^optimum & 5 & 5 & [\d.]+ & 5 & 20 & 0 & 0 \\\\$", Output(() => MainClass.MeasureFile(Examples, "optimum")));
		}

		[Fact]
		public void TestDirectoryPrintsHeuristicAndIlpLines()
		{
			String output = Output(() => Tester.testDirectory(Examples));

			Assert.Contains("optimum\nILP solution:       5\nHeuristic solution: 5\n", output);
			Assert.Contains("cycle\nILP solution:       NF\nHeuristic solution: NF\n", output);
			// For lasttask the heuristic line follows the name directly, with no ILP line in
			// between.
			Assert.Contains("lasttask\nHeuristic solution: ", output);
		}

		[Fact]
		public void TestDirectoryCyclicSolvesEachFileCountTimes()
		{
			String output = Output(() => Tester.testDirectoryCyclic(Examples, 2));

			Assert.Contains("optimum\n", output);
			Assert.Contains("cycle\n", output);
			Assert.Equal(4, Regex.Matches(output, "^start$", RegexOptions.Multiline).Count);
		}

		[Fact]
		public void MeasureDirectoryPrintsCountersAndBothSolutions()
		{
			String output = Output(() => Tester.measureDirectory(Examples));

			Assert.Contains("Buld succ:   0\nBuld unsucc: 0\noptimum\nHeuristic solution: 5\nILP solution:       5\n", output);
			Assert.Contains("cycle\nHeuristic solution: NF\nILP solution:       NF\n", output);
		}

		[Fact]
		public void LoadSolutionReadsAMakespanOrNoSolution()
		{
			Assert.Equal(5, Assert.IsType<Solution>(Tester.loadSolution(Examples, "optimum")).GetCompletionTime());
			Assert.Same(NullPlan.GetInstance(), Tester.loadSolution(Examples, "cycle"));
		}

		[Fact]
		public void StatisticalMeasureDirectoryPrintsItsStatistics()
		{
			String output = Output(() => new MeasuringStatisticaly().measureDirectory(Examples));

			Assert.Contains("optimum\nHeuristic solution: 5\nILP solution:       5\n", output);
			Assert.Contains("nMeasures: 3\nbull succ: 0\n", output);
			Assert.Contains("unsolved: 0\n", output);
		}
	}
}
